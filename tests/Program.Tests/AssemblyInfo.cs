// Mono's configuration system and the WinForms dialogs are not safe to use from parallel tests.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
