using Xunit;

// The program keeps its data sources and chart settings in static registries, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
