using Xunit;

// The tests share one display, the static settings and the serial ports
[assembly: CollectionBehavior(DisableTestParallelization = true)]
