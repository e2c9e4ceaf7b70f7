using Xunit;

// the libraries work on singletons (SclFileManager, CommandManager, ...): one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
