using Xunit;

// The tests start the game's host, which serves the game-server stand-in on one loopback port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
