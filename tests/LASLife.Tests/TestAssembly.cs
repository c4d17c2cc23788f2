using Xunit;

// The program runs its subjects, message decoupler and data container on one thread; the tests
// share those singletons, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
