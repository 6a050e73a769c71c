using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConstructionDataManager.Tests
{
	internal static class TestHelper
	{
		/// <summary>Reads a private field or property.</summary>
		public static T Get<T>(object target, string name)
		{
			Type type = target.GetType();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			FieldInfo field = type.GetField(name, flags) ?? type.BaseType.GetField(name, flags);
			return field != null ? (T)field.GetValue(target) : (T)type.GetProperty(name, flags).GetValue(target, null);
		}

		/// <summary>Calls a private method.</summary>
		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		/// <summary>
		/// Answers the next modal dialog (a message box or the Settings dialog) with handle, from a
		/// timer that ticks inside the dialog's own message loop.
		/// </summary>
		public static void WhenDialog(Action<Form> handle)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal)
					{
						timer.Dispose();
						handle(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Starts from no stored settings, as on a new machine.</summary>
		public static void ClearRegistry()
		{
			foreach (RegistryKey root in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
			{
				try { root.DeleteSubKeyTree(@"Software\Alrinor Geosystems\ConstructionDataManager", false); } catch (Exception) { }
			}
		}

		/// <summary>Writes text into a new temporary file with the given ending.</summary>
		public static string TempFile(string extension, string text)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>A list view filled from a file of the given format, as an import does.</summary>
		public static EditableListView Open(string extension, FileFormat format, string text)
		{
			EditableListView list = new EditableListView(new Form());
			DisplayUnit unit = DisplayUnit.Metre;
			Assert.True(list.OpenFromFile(TempFile(extension, text), format, ref unit, true));
			return list;
		}

		/// <summary>A list view filled from tab-separated text, as TXT import does.</summary>
		public static EditableListView ListWith(string text)
		{
			return Open(".txt", FileFormat.Text, text);
		}
	}
}
