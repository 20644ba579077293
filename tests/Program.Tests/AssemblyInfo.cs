using Xunit;

// The Unity stand-in keeps one frame loop and one scene hierarchy per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
