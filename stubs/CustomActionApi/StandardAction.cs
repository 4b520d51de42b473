// Plain stand-in of the build-automation host's custom-action API (which can't be had): the
// action base class, the contexts the host hands in, and the project-object service.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RentaRel.CustomActionApi.Interop;

namespace RentaRel.CustomActionApi
{
	public enum MessageType { Info, Detail, Warning, Error }

	public enum StatusType { Info, Error }

	public class ActionException : Exception
	{
		public ActionException(string message) : base(message) { }
	}

	/// <summary>
	/// The objects of one project, shared by its actions at design time and at run time.
	/// </summary>
	public class ProjectObjectService
	{
		private readonly List<IProjectObject> objects = new List<IProjectObject>();

		public void RegisterObject(IProjectObject o) { lock (objects) objects.Add(o); }

		public void UnRegisterObject(IProjectObject o) { lock (objects) objects.Remove(o); }

		public bool IsDuplicateObject(string name, string category) { return AquireProjectObject(name, category) != null; }

		public IProjectObject AquireProjectObject(string name, string category)
		{
			lock (objects)
				return objects.Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase) && string.Equals(o.Category, category, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Objects stay registered; an acquired one is only handed back.</summary>
		public void ReleaseObject(IProjectObject o) { }
	}

	public class DesignTimeContext : ICustomActionDesignTimeContext
	{
		public DesignTimeContext(ProjectObjectService service) { ProjectObjectService = service; }
		public ProjectObjectService ProjectObjectService { get; }
	}

	/// <summary>The run-time context: the build's variables, its log and its stop signal.</summary>
	public class RuntimeContext
	{
		public RuntimeContext(ProjectObjectService service) { ProjectObjectService = service; }

		public ProjectObjectService ProjectObjectService { get; }
		public Dictionary<string, string> Variables { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public bool IsStopSignalled { get; set; }
		public event Action<string, StatusType> LogMessage;

		public void SetVariable(string name, string value) { Variables[name] = value; }

		public void SendLogMessage(string message, StatusType status) { LogMessage?.Invoke(message, status); }

		/// <summary>Replaces each %Name% with that variable's value; trim also trims the result.</summary>
		public string ExpandExpression(string expression, bool trim = false)
		{
			string s = Regex.Replace(expression ?? "", "%([^%]+)%", m => Variables.TryGetValue(m.Groups[1].Value, out string v) ? v : m.Value);
			return trim ? s.Trim() : s;
		}
	}

	/// <summary>An action: a bag of typed properties, names matched regardless of case.</summary>
	public abstract class StandardAction
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public RuntimeContext Context { get; set; }
		public ICustomActionDesignTimeContext DesignTimeContext { get; set; }

		/// <summary>Messages and validation errors the action reports to the host.</summary>
		public event Action<string, MessageType> Message;
		public event Action<string, string> ValidationError;
		public event EventHandler OnTerminate;

		public abstract bool Execute();
		public virtual void Validate() { }
		public virtual void Loaded() { }
		public virtual void PropertiesChanged() { }

		/// <summary>The host stops a running action.</summary>
		public void Terminate() { OnTerminate?.Invoke(this, EventArgs.Empty); }

		public object GetProperty(string name)
		{
			object value;
			return properties.TryGetValue(name, out value) ? value : null;
		}

		public string GetString(string name) { return GetProperty(name)?.ToString() ?? ""; }

		public void SetProperty(string name, object value) { properties[name] = value; }

		public string ExpandProperty(string name, bool trim = false)
		{
			return Context == null ? GetString(name) : Context.ExpandExpression(GetString(name), trim);
		}

		protected void SendMessage(string message, MessageType type = MessageType.Info) { Message?.Invoke(message, type); }

		protected void SendValidationError(string property, string message) { ValidationError?.Invoke(property, message); }
	}
}
