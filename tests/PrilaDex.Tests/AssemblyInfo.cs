using Xunit;

// The tests share one display (Xvfb), Mono's registry and the stand-in servers' folders: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
