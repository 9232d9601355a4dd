// Stand-in for the analytics services (namespace alranix): each provider prints the events it would
// send, with its provider id and the events' keys and values.
using System;
using System.Collections.Generic;

namespace alranix
{
    public abstract class BaseAnalyticsProvider
    {
        public abstract string providerId { get; }

        public virtual void Initialize()
        {
            Console.WriteLine("[" + providerId + "] initialize");
        }

        public virtual void LogEvent(string name, string key, object value)
        {
            Console.WriteLine("[" + providerId + "] " + name + " " + key + "=" + value);
        }

        public virtual void LogEvent(string name, Dictionary<string, object> list)
        {
            var pairs = new List<string>();
            foreach (var pair in list)
                pairs.Add(pair.Key + "=" + pair.Value);
            Console.WriteLine("[" + providerId + "] " + name + " " + string.Join(" ", pairs));
        }
    }

    public class FacebookAnalyticsProvider : BaseAnalyticsProvider
    {
        public override string providerId
        {
            get { return "facebook"; }
        }
    }

    public class AppsFlyerAnalyticsProvider : BaseAnalyticsProvider
    {
        public override string providerId
        {
            get { return "appsflyer"; }
        }
    }

    public class UmengAnalyticsProvider : BaseAnalyticsProvider
    {
        public override string providerId
        {
            get { return "umeng"; }
        }
    }

    public class CMPlayAnalyticsProvider : BaseAnalyticsProvider
    {
        public override string providerId
        {
            get { return "cmplay"; }
        }
    }
}
