/*
 * Keeps each simulation's alarm samples as one JSON list in a file of the folder. Every call reads
 * the whole file, filters or changes the list in memory, and Save or Delete writes the whole list
 * back, so nothing is held between calls but the folder path.
 */
using FendaVia.Em2s.Execution;
using System.Text.Json;

namespace FendaVia.Em2s.Alarms;

/// <summary>
/// Keeps the alarm samples of each simulation in the JSON file alarms-{simulation id}.json of a folder.
/// </summary>
public sealed class JsonFileAlarmRepository : IAlarmRepository
{
    private static readonly JsonSerializerOptions jsonOptions = new() { WriteIndented = true };

    private readonly string folder;

    public JsonFileAlarmRepository(string folder)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(folder, nameof(folder));

        this.folder = folder;
    }

    public AlarmSampleInfo[] Get(AlarmSampleQuery query, Simulation simulation)
    {
        ValidationHelper.IsNotNull(query, nameof(query));

        // When the query names a time series, only samples of its alarms that implement IAlarm are
        // kept; null means no such filter.
        HashSet<Guid> timeSeriesAlarmIds = query.TimeSeries?.Alarms.OfType<IAlarm>().Select(alarm => alarm.Id).ToHashSet();

        // An open sample (no EndTime) counts as Active and an ended one as Inactive, tested
        // against the Status flags. The window keeps overlapping samples: one from 10:00 to 10:20
        // is dropped for a query starting at 10:30.
        return Read(simulation)
            .Where(sample => ((sample.EndTime is null ? AlarmStatusFilter.Active : AlarmStatusFilter.Inactive) & query.Status) != 0)
            .Where(sample => (query.StartTime is null || sample.EndTime is null || sample.EndTime >= query.StartTime)
                && (query.EndTime is null || sample.StartTime <= query.EndTime))
            .Where(sample => Matches(sample, query.Alarms, query.Entities, query.Key))
            .Where(sample => timeSeriesAlarmIds is null || timeSeriesAlarmIds.Contains(sample.AlarmId))
            .ToArray();
    }

    public long Save(AlarmSampleInfo sample, Simulation simulation)
    {
        ValidationHelper.IsNotNull(sample, nameof(sample));

        List<AlarmSampleInfo> samples = Read(simulation);
        int index = samples.FindIndex(s => s.Id == sample.Id);

        if (index >= 0)
        {
            samples[index] = sample;
        }
        else
        {
            // The next id follows the largest stored one: ids 1, 2 and 5 give 6, and an empty list
            // gives 1 through DefaultIfEmpty.
            sample.Id ??= samples.Select(s => s.Id.Value).DefaultIfEmpty().Max() + 1;
            samples.Add(sample);
        }

        Write(simulation, samples);

        return sample.Id.Value;
    }

    public void Delete(DeleteAlarmSampleCriteria criteria, Simulation simulation)
    {
        ValidationHelper.IsNotNull(criteria, nameof(criteria));

        List<AlarmSampleInfo> samples = Read(simulation);
        // Empty Ids, Alarms and Entities lists and a null key each match every sample, so criteria
        // with nothing set remove all samples.
        samples.RemoveAll(sample => (criteria.Ids.Count == 0 || criteria.Ids.Contains(sample.Id.Value))
            && Matches(sample, criteria.Alarms, criteria.Entities, criteria.Key));

        Write(simulation, samples);
    }

    public void Dispose()
    {
        // Each call reads and writes the file: nothing is kept open.
    }

    private static bool Matches(AlarmSampleInfo sample, ICollection<IAlarm> alarms, ICollection<EntityBase> entities, string key)
    {
        return (alarms.Count == 0 || alarms.Any(alarm => alarm.Id == sample.AlarmId))
            && (entities.Count == 0 || entities.Any(entity => entity.Id == sample.EntityId))
            && (key is null || key == sample.Key);
    }

    private string GetPath(Simulation simulation)
    {
        ValidationHelper.IsNotNull(simulation, nameof(simulation));

        return Path.Combine(folder, $"alarms-{simulation.Id}.json");
    }

    private List<AlarmSampleInfo> Read(Simulation simulation)
    {
        string path = GetPath(simulation);

        // A missing file means the simulation has no samples yet.
        return File.Exists(path) ? JsonSerializer.Deserialize<List<AlarmSampleInfo>>(File.ReadAllText(path)) : new List<AlarmSampleInfo>();
    }

    private void Write(Simulation simulation, List<AlarmSampleInfo> samples)
    {
        string path = GetPath(simulation);

        // Creates the folder first so the first write into a new folder succeeds.
        Directory.CreateDirectory(folder);
        File.WriteAllText(path, JsonSerializer.Serialize(samples, jsonOptions));
    }
}
