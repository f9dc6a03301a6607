// Does the robot's part: maps a workflow's path to its activity, runs it with the name=value inputs and prints its out arguments.
using System;
using System.Activities;
using System.Linq;

var activity = UiPath.MapFilePathToActivity_93063903935340c8aab522ec692cb083.MapFilePathToActivity(args[0]);
if (activity == null)
{
    Console.Error.WriteLine($"No workflow at {args[0]}");
    return 1;
}
// Each later argument is split at its first '=' into an input name and a value, so values may
// themselves contain '='; an argument without '=', or a repeated name, throws here.
var inputs = args.Skip(1).Select(argument => argument.Split('=', 2)).ToDictionary(pair => pair[0], pair => (object)pair[1]);
foreach (var output in WorkflowInvoker.Invoke(activity, inputs))
{
    Console.WriteLine(output.Key + ":");
    Console.WriteLine(output.Value);
}
return 0;
