using Xunit;

// WinForms and GDI+ under Mono (libgdiplus, fontconfig) are not safe to use from several test
// threads at once, and several tests use fixed loopback ports: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
