/*
 * Creates and initializes one CMPAdmobManager on Awake and logs when that call returns null.
 */
using UnityEngine;

class CMBAdmobUtil : UnityGlobalObject<CMBAdmobUtil>
{
	private bool _initialized;

	private CMPAdmobManager _cmpAdmobManager;
		
	private void Awake()
	{
		if (!_initialized)
		{
			_cmpAdmobManager = CMPAdmobManager.NewAndInitialize();
			if (_cmpAdmobManager == null)
			{
				print("[CMPAdmob] New and initialize CMPAdmobManager error.");
			}
			// This is set even after a null result, so a later Awake on this instance does not
			// retry.
			_initialized = true;
			print("[CMPAdmobUtil] initialize Ended.");
		}
	}
}
