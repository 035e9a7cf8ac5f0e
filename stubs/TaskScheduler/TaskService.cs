// Stand-in for Windows' Task Scheduler on systems without it: only the members SettingsForm calls.
// Registered tasks are kept as XML files in a folder (TASKSCHEDULER_STUB_DIR, by default
// TaskScheduler under the user's local application data), so GetTask finds one registered before.
using System.Xml.Serialization;

namespace Microsoft.Win32.TaskScheduler
{
	public enum TaskLogonType { None, Password, S4U, InteractiveToken, Group, ServiceAccount, InteractiveTokenOrPassword }

	public enum TaskCreation { Create = 2, Update = 4, CreateOrUpdate = 6 }

	public class RegistrationInfo
	{
		public string Description { get; set; }
		public string Author { get; set; }
	}

	public class TaskPrincipal
	{
		public TaskLogonType LogonType { get; set; }
		public string UserId { get; set; }
	}

	[XmlInclude(typeof(DailyTrigger))]
	public abstract class Trigger
	{
		public DateTime StartBoundary { get; set; }
	}

	public class DailyTrigger : Trigger
	{
		public short DaysInterval { get; set; } = 1;
	}

	[XmlInclude(typeof(ExecAction))]
	public abstract class Action
	{
	}

	public class ExecAction : Action
	{
		public string Path { get; set; }
	}

	public class TaskDefinition
	{
		public RegistrationInfo RegistrationInfo { get; set; } = new RegistrationInfo();
		public TaskPrincipal Principal { get; set; } = new TaskPrincipal();
		public List<Trigger> Triggers { get; set; } = new List<Trigger>();
		public List<Action> Actions { get; set; } = new List<Action>();
	}

	public class Task
	{
		public string Name { get; set; }
		public TaskDefinition Definition { get; set; }
	}

	public class TaskFolder
	{
		internal string Pfad { get; set; }

		/// <summary>
		/// Only writes the definition to an XML file, so nothing gets scheduled or run. With a
		/// password it only checks that one is given, whereas Windows' Task Scheduler checks the
		/// account's credentials when registering.
		/// </summary>
		public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType, string userId, string password = null, TaskLogonType logonType = TaskLogonType.S4U)
		{
			var datei = TaskService.Datei(path);
			if (createType == TaskCreation.Create && File.Exists(datei))
				throw new InvalidOperationException($"Die Aufgabe \"{path}\" existiert bereits.");
			if (logonType == TaskLogonType.Password && string.IsNullOrEmpty(password))
				throw new UnauthorizedAccessException("Für die Anmeldung mit Passwort fehlt das Passwort.");
			definition.Principal.UserId = userId;
			definition.Principal.LogonType = logonType;
			var task = new Task { Name = path, Definition = definition };
			Directory.CreateDirectory(Pfad);
			using (var stream = File.Create(datei))
				new XmlSerializer(typeof(Task)).Serialize(stream, task);
			return task;
		}
	}

	public class TaskService : IDisposable
	{
		public static string Ordner => Environment.GetEnvironmentVariable("TASKSCHEDULER_STUB_DIR") is { Length: > 0 } pfad ? pfad : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");

		internal static string Datei(string name) => System.IO.Path.Combine(Ordner, string.Join("_", name.Split(System.IO.Path.GetInvalidFileNameChars())) + ".xml");

		public TaskFolder RootFolder => new TaskFolder { Pfad = Ordner };

		public TaskDefinition NewTask() => new TaskDefinition();

		public Task GetTask(string taskPath)
		{
			var datei = Datei(taskPath);
			if (!File.Exists(datei))
				return null;
			using var stream = File.OpenRead(datei);
			return (Task)new XmlSerializer(typeof(Task)).Deserialize(stream);
		}

		public void Dispose()
		{
		}
	}
}
