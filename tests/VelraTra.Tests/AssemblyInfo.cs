using Xunit;

// The app runs on one MAUI Application and one set of device parts per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
