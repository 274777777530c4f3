/*
 * Exposes a Unity AssetBundle through IAssetBundle by forwarding named, typed loads to it.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
	public class AssetBundleWrapper : IAssetBundle
	{
		private readonly AssetBundle mBundle;

		public AssetBundleWrapper(AssetBundle bundle)
		{
			mBundle = bundle;
		}

		public object Load(string name, Type type)
		{
			return mBundle.Load(name, type);
		}
	}
}
