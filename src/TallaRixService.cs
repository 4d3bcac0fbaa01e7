/*
 * Loads and stores the settings model as a JSON file in a shared data folder. The constructor
 * fixes the file path. Get first writes a default model if the file is missing, then reads the
 * file and decodes the key. Save encodes the key on a copy, replaces nulls with empty strings, and
 * rewrites the whole file under a static lock.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace TallaRix
{
	public class TallaRixService
	{
		#region " Fields "

		public static object lockObject = new object();

		private readonly string dataPath;
		private const string dataFileName = "data.json";

		#endregion

		#region " Properties "
		public string SettingsFilePath
		{
			get;
			private set;
		}
		#endregion

		#region " Constructors "
		public TallaRixService()
		{
			// Takes the parent of the public Documents folder, and falls back to local application
			// data when no parent is found.
			var baseFolder = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments))
				?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);

			dataPath = Path.Combine(baseFolder, @"Sytatix", @"Sytatix Printer v4");
			SettingsFilePath = Path.Combine(dataPath, dataFileName);
		}
		#endregion

		#region " Public Methods "
		public TallaRixModel Get()
		{
			var ser = new DataContractJsonSerializer(typeof(TallaRixModel));

			if (!File.Exists(SettingsFilePath))
				Save(new TallaRixModel());

			using (var fs = File.Open(SettingsFilePath, FileMode.Open, FileAccess.Read))
			{
				var data = (TallaRixModel)ser.ReadObject(fs);

				// A missing key reads back as an empty string rather than null.
				data.IntegrationKey = Encryptor.Decrypt(data.IntegrationKey ?? string.Empty);

				return data;
			}
		}

		public void Save(TallaRixModel data)
		{
			// Encode a copy, so the caller's model keeps its plain key.
			data = new TallaRixModel { IntegrationKey = data.IntegrationKey, ServerName = data.ServerName, ServerUrl = data.ServerUrl };
			data.IntegrationKey = Encryptor.Encrypt(data.IntegrationKey ?? string.Empty);
			data.ServerName = data.ServerName ?? string.Empty;
			data.ServerUrl = data.ServerUrl ?? string.Empty;

			var ser = new DataContractJsonSerializer(typeof(TallaRixModel));

			if (!Directory.Exists(dataPath))
				Directory.CreateDirectory(dataPath);

			lock (lockObject)
			{
				// FileMode.Create truncates any existing file, so each save replaces the old
				// settings.
				using (var fs = File.Open(SettingsFilePath, FileMode.Create, FileAccess.Write))
					ser.WriteObject(fs, data);
			}
		}

		#endregion
	}
}
