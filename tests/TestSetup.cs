using Xunit;

// The tests drive real controls, one message loop and one saved state: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
