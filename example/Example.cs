#:project ../src/TallaRix.csproj
// Saves KEY SERVER URL when given, then loads the settings and prints them.
using TallaRix;

var service = new TallaRixService();
if (args.Length == 3)
	service.Save(new TallaRixModel { IntegrationKey = args[0], ServerName = args[1], ServerUrl = args[2] });

var model = service.Get();
Console.WriteLine(service.SettingsFilePath);
Console.WriteLine($"IntegrationKey: {model.IntegrationKey}, ServerName: {model.ServerName}, ServerUrl: {model.ServerUrl}");
