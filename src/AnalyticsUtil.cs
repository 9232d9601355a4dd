/*
 * Forwards analytics events to a fixed set of providers. The constructor creates four providers
 * and registers each in a list and a map keyed by providerId. Awake initializes every listed
 * provider once. Both LogEvent overloads hand the same event to each provider in registration
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using alranix;
using LitJson;

/// <summary>
/// 统计系统。负责统计数据的提交逻辑
/// </summary>
internal class AnalyticsUtil : UnityGlobalObject<AnalyticsUtil>
{
    /// <summary>
    /// Keeps providers from being initialized again if Awake runs more than once on this object.
    /// </summary>
    bool _initialized = false;
	List<BaseAnalyticsProvider> _analyticsProviderList = new List<BaseAnalyticsProvider>();
    /// <summary>
    /// Keyed by providerId. A second provider with the same id replaces the first here, while the
    /// list keeps both.
    /// </summary>
    Dictionary<string, BaseAnalyticsProvider> _analyticsProviderMap = new Dictionary<string, BaseAnalyticsProvider>();
	public AnalyticsUtil()
	{
		addAnalyticsProvider<FacebookAnalyticsProvider>();
		addAnalyticsProvider<AppsFlyerAnalyticsProvider>();
        addAnalyticsProvider<UmengAnalyticsProvider>();
        addAnalyticsProvider<CMPlayAnalyticsProvider>();
	}

    T addAnalyticsProvider<T>() where T: BaseAnalyticsProvider
	{
        // Activator.CreateInstance<T> needs T to have a public parameterless constructor.
        T item = System.Activator.CreateInstance<T>();
        _analyticsProviderList.Add(item);
        _analyticsProviderMap[item.providerId] = item;
		return item;
	}

	void Awake()
	{
        if (!_initialized)
        {
            foreach (var item in _analyticsProviderList)
            {
                item.Initialize();
            }

            _initialized = true;
            MonoBehaviour.print("[AnalyticsUtil] initialize Ended.");
        }
    }

    void OnApplicationPause(bool isPause)
	{
	}

    /// <summary>
    /// 通用事件提交接口
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="key">KV键值对</param>
    /// <param name="value">KV键值对</param>
    public void LogEvent(string name, string key, object value)
	{
		foreach (var item in _analyticsProviderList)
		{
			item.LogEvent(name, key, value);
		}
	}

    /// <summary>
    /// 通用事件提交接口
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="list">多个KV键值对</param>
    public void LogEvent(string name, Dictionary<string, object> list)
	{
		// Every provider gets the same dictionary instance, so a provider that changes it affects
		// those called after it.
		foreach (BaseAnalyticsProvider anaProvider in _analyticsProviderList)
		{
			anaProvider.LogEvent(name, list);
		}
	}
}
