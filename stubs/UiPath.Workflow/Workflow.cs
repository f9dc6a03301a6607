// Stands in for UiPath's workflow engine UiPath.Workflow (System.Activities), which no registry serves here.
// It holds only what MailbodyGenerator's code uses, and runs the tree that an activity's Implementation builds.
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace System.Activities
{
    internal sealed class Scope
    {
        /// <summary>
        /// One flat, name-keyed table for the whole run, unlike System.Activities, where variables
        /// are visible only inside their declaring activity; any name set here stays visible until
        /// the run ends.
        /// </summary>
        internal readonly Dictionary<string, Location> Locations = new Dictionary<string, Location>();
        internal ICompiledExpressionRoot Root;
        internal Exception Caught;

        internal object Evaluate(string expressionText, bool isReference)
        {
            var references = Locations.Keys.Select(name => new LocationReference { Name = name }).ToList();
            if (Root == null || !Root.CanExecuteExpression(expressionText, isReference, references, out int expressionId))
                throw new NotSupportedException("Expression not supported: " + expressionText);
            return Root.InvokeExpression(expressionId, Root.GetRequiredLocations(expressionId).Select(name => Locations[name]).ToList());
        }
    }

    public class Activity
    {
        internal ICompiledExpressionRoot CompiledExpressionRoot;
        public string DisplayName { get; set; }
        protected Func<Activity> Implementation { get; set; }
        /// <summary>
        /// Calls Implementation on every Execute, whereas System.Activities builds the
        /// implementation tree once while caching the activity's metadata.
        /// </summary>
        internal virtual void Execute(Scope scope) => Implementation().Execute(scope);
    }

    public abstract class Activity<TResult> : Activity
    {
        public OutArgument<TResult> Result { get; set; }
        internal abstract TResult Evaluate(Scope scope);
    }

    public abstract class InArgument
    {
        internal abstract object Evaluate(Scope scope);
    }

    public sealed class InArgument<T> : InArgument
    {
        public Activity<T> Expression { get; set; }
        internal override object Evaluate(Scope scope) => Expression.Evaluate(scope);
    }

    public abstract class OutArgument
    {
        internal abstract Location GetLocation(Scope scope);
    }

    public sealed class OutArgument<T> : OutArgument
    {
        public Activity<Location> Expression { get; set; }
        public int EvaluationOrder { get; set; }
        internal override Location GetLocation(Scope scope) => Expression.Evaluate(scope);
    }

    public class Location
    {
        public virtual object Value { get; set; }
    }

    public class LocationReference
    {
        public string Name { get; set; }
    }

    public class Variable : LocationReference { }

    public sealed class Variable<T> : Variable { }

    public sealed class ActivityAction<T>
    {
        public string DisplayName { get; set; }
        public Activity Handler { get; set; }
    }

    public static class WorkflowInvoker
    {
        public static IDictionary<string, object> Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            var scope = new Scope { Root = workflow.CompiledExpressionRoot };
            var outArguments = new List<string>();
            foreach (var property in workflow.GetType().GetProperties())
            {
                if (typeof(OutArgument).IsAssignableFrom(property.PropertyType))
                    outArguments.Add(property.Name);
                else if (!typeof(InArgument).IsAssignableFrom(property.PropertyType))
                    continue;
                // Input names with no matching argument are ignored here, whereas WorkflowInvoker
                // in System.Activities throws ArgumentException for them.
                scope.Locations[property.Name] = new Location { Value = inputs.TryGetValue(property.Name, out var value) ? value : null };
            }
            workflow.Execute(scope);
            return outArguments.ToDictionary(name => name, name => scope.Locations[name].Value);
        }
    }
}

namespace System.Activities.Statements
{
    public sealed class Sequence : Activity
    {
        public Collection<Variable> Variables { get; } = new Collection<Variable>();
        public Collection<Activity> Activities { get; } = new Collection<Activity>();

        internal override void Execute(Scope scope)
        {
            foreach (var variable in Variables)
                scope.Locations[variable.Name] = new Location();
            foreach (var activity in Activities)
                activity.Execute(scope);
        }
    }

    public sealed class If : Activity
    {
        public InArgument<bool> Condition { get; set; }
        public Activity Then { get; set; }

        internal override void Execute(Scope scope)
        {
            if ((bool)Condition.Evaluate(scope))
                Then?.Execute(scope);
        }
    }

    public sealed class Assign : Activity
    {
        public OutArgument To { get; set; }
        public InArgument Value { get; set; }
        internal override void Execute(Scope scope) => To.GetLocation(scope).Value = Value.Evaluate(scope);
    }

    public sealed class TryCatch : Activity
    {
        public Activity Try { get; set; }
        public Collection<Catch> Catches { get; } = new Collection<Catch>();
        public Activity Finally { get; set; }

        internal override void Execute(Scope scope)
        {
            try
            {
                Try?.Execute(scope);
            }
            catch (Exception exception) when (Catches.Any(c => c.Handles(exception)))
            {
                scope.Caught = exception;
                Catches.First(c => c.Handles(exception)).Handler?.Execute(scope);
            }
            finally
            {
                Finally?.Execute(scope);
            }
        }
    }

    public abstract class Catch
    {
        internal abstract bool Handles(Exception exception);
        internal abstract Activity Handler { get; }
    }

    public sealed class Catch<TException> : Catch where TException : Exception
    {
        public ActivityAction<TException> Action { get; set; }
        internal override bool Handles(Exception exception) => exception is TException;
        internal override Activity Handler => Action?.Handler;
    }

    public sealed class Rethrow : Activity
    {
        internal override void Execute(Scope scope) => ExceptionDispatchInfo.Throw(scope.Caught);
    }
}

namespace System.Activities.Expressions
{
    public sealed class VariableReference<T> : Activity<Location>
    {
        public Variable<T> Variable { get; set; }
        internal override Location Evaluate(Scope scope) => scope.Locations[Variable.Name];
    }

    public sealed class AssemblyReference
    {
        public Reflection.AssemblyName AssemblyName { get; set; }
    }

    // Namespaces and references serve a Visual Basic compiler, which this stand-in does not have.
    public static class TextExpression
    {
        public static void SetNamespacesForImplementation(object target, IList<string> namespaces) { }
        public static void SetReferencesForImplementation(object target, IList<AssemblyReference> references) { }
    }
}

namespace System.Activities.XamlIntegration
{
    public interface ICompiledExpressionRoot
    {
        bool CanExecuteExpression(string expressionText, bool isReference, IList<LocationReference> locations, out int expressionId);
        IList<string> GetRequiredLocations(int expressionId);
        object InvokeExpression(int expressionId, IList<Location> locations);
    }

    public static class CompiledExpressionInvoker
    {
        public static void SetCompiledExpressionRootForImplementation(Activity target, ICompiledExpressionRoot compiledExpressionRoot) =>
            target.CompiledExpressionRoot = compiledExpressionRoot;
    }
}

namespace Microsoft.VisualBasic.Activities
{
    using System.Activities;

    public sealed class VisualBasicValue<TResult> : Activity<TResult>
    {
        private readonly string expressionText;
        public VisualBasicValue(string expressionText) => this.expressionText = expressionText;
        internal override TResult Evaluate(Scope scope) => (TResult)scope.Evaluate(expressionText, false);
    }

    public sealed class VisualBasicReference<TResult> : Activity<Location>
    {
        public string ExpressionText { get; set; }
        internal override Location Evaluate(Scope scope) => (Location)scope.Evaluate(ExpressionText, true);
    }
}
