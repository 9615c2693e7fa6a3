using Xunit;

// The tests share one registry, one MAILBOX_DIR and one working folder: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
