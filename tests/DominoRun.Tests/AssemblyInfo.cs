using Xunit;

// The engine stand-in, the service registry and the ORM hold process-wide state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
