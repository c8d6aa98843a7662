// WinForms and GDI+ under Mono are not safe to drive from several test threads at once, and the
// stand-ins keep their state in statics: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
