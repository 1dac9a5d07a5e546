/*
 * Declares a disposable view model that exposes its settings object as read-only.
 */
using System;
using CECommon.Interfaces;

namespace CECommonUI
{
	public interface ISettingsObjectViewModel: IDisposable
	{
		ISettingsObject SettingsObject { get; }
	}
}
