using Xunit;

// The game keeps its services and settings in static members, as the engine's scene does, so
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
