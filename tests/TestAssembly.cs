using Xunit;

// The game's managers and the Unity stand-in's engine are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
