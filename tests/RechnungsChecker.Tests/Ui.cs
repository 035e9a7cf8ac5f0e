using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace RechnungsChecker.Tests
{
	/// <summary>
	/// Runs a test on a thread of its own with a Windows Forms message loop, answers message boxes and
	/// reads the forms' private members.
	/// </summary>
	public static class Ui
	{
		private static readonly SynchronizationContext _oberflaeche = Starte();

		/// <summary>
		/// One thread runs the message loop for all tests, as Mono's Windows Forms expect a single GUI thread.
		/// </summary>
		private static SynchronizationContext Starte()
		{
			SynchronizationContext kontext = null;
			using var bereit = new ManualResetEventSlim();
			var thread = new Thread(() =>
			{
				kontext = new WindowsFormsSynchronizationContext();
				SynchronizationContext.SetSynchronizationContext(kontext);
				bereit.Set();
				Application.Run();
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			bereit.Wait();
			return kontext;
		}

		public static void Run(Func<Task> test)
		{
			Exception fehler = null;
			using var fertig = new ManualResetEventSlim();
			_oberflaeche.Post(async _ =>
			{
				try { await test(); }
				catch (Exception ex) { fehler = ex; }
				finally { fertig.Set(); }
			}, null);
			if (!fertig.Wait(TimeSpan.FromMinutes(2)))
				throw new TimeoutException("Der Test hat die Oberfläche nicht beendet.");
			if (fehler != null)
				ExceptionDispatchInfo.Capture(fehler).Throw();
		}

		public static async Task Until(Func<bool> bedingung, int sekunden = 15)
		{
			var ende = DateTime.Now.AddSeconds(sekunden);
			while (!bedingung())
			{
				if (DateTime.Now > ende)
					throw new TimeoutException("Die Oberfläche hat den erwarteten Zustand nicht erreicht.");
				await Task.Delay(50);
			}
		}

		/// <summary>
		/// Answers every message box (and other dialog named in dialoge) with the given result and notes its
		/// caption, until the returned object is disposed.
		/// </summary>
		public static Antworter Antworte(DialogResult antwort, params string[] dialoge) => new Antworter(antwort, dialoge);

		public sealed class Antworter : IDisposable
		{
			private readonly System.Windows.Forms.Timer _timer = new() { Interval = 100 };
			public List<string> Titel { get; } = new();
			public Func<Form, bool> Bearbeite { get; set; }

			public Antworter(DialogResult antwort, string[] dialoge)
			{
				_timer.Tick += (o, e) =>
				{
					foreach (var form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!form.Modal || !form.Visible)
							continue;
						if (Bearbeite != null && Bearbeite(form))
							continue;
						if (form.GetType().Name.Contains("MessageBox") || dialoge.Contains(form.GetType().Name))
						{
							Titel.Add(form.Text);
							form.DialogResult = antwort;
						}
					}
				};
				_timer.Start();
			}

			public void Dispose() => _timer.Dispose();
		}

		public static T Feld<T>(object objekt, string name)
		{
			for (var typ = objekt.GetType(); typ != null; typ = typ.BaseType)
			{
				var feld = typ.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (feld != null)
					return (T)feld.GetValue(objekt);
			}
			throw new MissingFieldException(objekt.GetType().Name, name);
		}

		public static object Rufe(object objekt, string methode, params object[] argumente)
		{
			return objekt.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(objekt, argumente);
		}
	}
}
