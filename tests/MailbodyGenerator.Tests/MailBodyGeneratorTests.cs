/*
 * Tests a mail body workflow loaded through a path-to-activity mapper. Run invokes it with fixed
 * body and process inputs, and the tests check the built text, an unchanged current directory
 * after both a successful and a throwing run, and null for unmapped paths.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using UiPath;
using Xunit;

public class MailBodyGeneratorTests
{
    /// <summary>
    /// receiverName is typed object so a test can pass a non-string value and force the failing
    /// run.
    /// </summary>
    private static IDictionary<string, object> Run(object receiverName)
    {
        var activity = MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity("MailBodyGenerator.xaml");
        return WorkflowInvoker.Invoke(activity, new Dictionary<string, object>
        {
            ["in_ReceiverName"] = receiverName,
            ["in_BodyText"] = "All 12 invoices were booked.",
            ["in_ProcessName"] = "Invoicing",
        });
    }

    [Fact]
    public void RunGivesTheMailBodyAndRestoresTheCurrentDirectory()
    {
        string before = Environment.CurrentDirectory;

        var outputs = Run("Anna");

        Assert.Equal(string.Join(Environment.NewLine, "Dear Anna,", "", "All 12 invoices were booked.", "", "Kind regards,", "Invoicing"), outputs["out_BodyText"]);
        Assert.Equal(before, Environment.CurrentDirectory);
    }

    [Fact]
    public void FailingRunRethrowsAndRestoresTheCurrentDirectory()
    {
        string before = Environment.CurrentDirectory;

        // An int receiver name makes the run throw InvalidCastException, and the directory must
        // still match afterwards.
        Assert.Throws<InvalidCastException>(() => Run(42));
        Assert.Equal(before, Environment.CurrentDirectory);
    }

    [Fact]
    public void PathThatNamesNoWorkflowMapsToNull()
    {
        Assert.Null(MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity("Other.xaml"));
        // A null path also gives null rather than throwing.
        Assert.Null(MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity(null));
    }
}
