using Xunit;

// WinForms and System.Drawing under Mono (libgdiplus, fontconfig) are not safe to drive from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
