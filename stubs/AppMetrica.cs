// Stand-in for the AppMetrica analytics SDK: an event is printed with its parameters and kept in a
// list, not sent.
using System;
using System.Collections.Generic;
using System.Linq;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    public List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        events.Add(new KeyValuePair<string, Dictionary<string, object>>(message, parameters));
        Console.WriteLine("Event " + message + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
