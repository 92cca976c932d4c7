using Xunit;

// The forms share Windows Forms state, and RTFToHtml keeps its font state in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
