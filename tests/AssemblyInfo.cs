using Xunit;

// The program's controllers and settings are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
