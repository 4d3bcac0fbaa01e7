/*
 * Checks that TallaRixService keeps its settings in a file under the XDG_DATA_HOME folder and that
 * saved values come back through Get. Each test gets its own folder: the constructor points the
 * variable at it, and Dispose removes it with everything written inside.
 */
using System;
using System.IO;
using Xunit;

namespace TallaRix.Tests
{
	// One class, since each test points the process's XDG_DATA_HOME at a fresh temporary folder.
	public class TallaRixServiceTests : IDisposable
	{
		/// <summary>
		/// A new Guid per instance keeps each test's settings file apart from the others.
		/// </summary>
		private readonly string dataHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public TallaRixServiceTests() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

		public void Dispose()
		{
			// The check skips deletion when a test never created the folder.
			if (Directory.Exists(dataHome))
				Directory.Delete(dataHome, true);
		}

		[Fact]
		public void FirstGetWritesTheDefaults()
		{
			var service = new TallaRixService();
			var model = service.Get();

			Assert.True(File.Exists(service.SettingsFilePath));
			// The path must fall under the folder the constructor set.
			Assert.StartsWith(dataHome, service.SettingsFilePath);
			Assert.Equal(("", "portal.example", "udb/uploader"), (model.IntegrationKey, model.ServerName, model.ServerUrl));
		}

		[Fact]
		public void SaveThenGetReturnsWhatWasSaved()
		{
			// The same model saved twice keeps its plain key.
			var saved = new TallaRixModel { IntegrationKey = "secret", ServerName = "host", ServerUrl = "up" };
			// Separate instances show the values come back from the file, not from one object.
			new TallaRixService().Save(saved);
			new TallaRixService().Save(saved);
			var model = new TallaRixService().Get();

			Assert.Equal(("secret", "host", "up"), (model.IntegrationKey, model.ServerName, model.ServerUrl));
		}

		[Fact]
		public void KeyIsEncodedOnDiskAndComesBackWhole()
		{
			// "ENCRY" matches Encryptor's key at the same places, so it is kept as it is.
			var service = new TallaRixService();
			service.Save(new TallaRixModel { IntegrationKey = "ENCRY-secret" });
			var text = File.ReadAllText(service.SettingsFilePath);

			Assert.Contains("\"IntegrationKey\":\"ENCRY", text);
			// Only the prefix may match; the whole plain key must not appear.
			Assert.DoesNotContain("ENCRY-secret", text);
			Assert.Equal("ENCRY-secret", service.Get().IntegrationKey);
		}

		[Fact]
		public void NullFieldsAreSavedAsEmptyStrings()
		{
			var service = new TallaRixService();
			service.Save(new TallaRixModel { IntegrationKey = null, ServerName = null, ServerUrl = null });
			var model = service.Get();

			Assert.Equal(("", "", ""), (model.IntegrationKey, model.ServerName, model.ServerUrl));
		}
	}
}
