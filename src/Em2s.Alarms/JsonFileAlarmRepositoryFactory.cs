namespace FendaVia.Em2s.Alarms;

/// <summary>
/// Creates repositories that keep the alarm samples of each simulation in a JSON file of a folder.
/// </summary>
public sealed class JsonFileAlarmRepositoryFactory : IAlarmRepositoryFactory
{
    private readonly string folder;

    public JsonFileAlarmRepositoryFactory(string folder)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(folder, nameof(folder));

        this.folder = folder;
    }

    public IAlarmRepository Create()
    {
        return new JsonFileAlarmRepository(folder);
    }
}
