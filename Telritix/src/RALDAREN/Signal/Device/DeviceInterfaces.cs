/*
 * Declares two device contracts. A device exposes load info and a configurable flag, and can
 * auto-configure. A finder lists all devices and detected devices, searches for devices, and
 * auto-configures one device given an IWin32Window owner.
 */
using System.Collections;
using System.Windows.Forms;

namespace RALDAREN.Signal.Device
{
	public interface IDevice : IDescriptive
	{
		string AppLoadInfo 
		{ get; }

		bool Configurable
		{ get; }

		void AutoConfigure();
	}
}
namespace RALDAREN.Signal.Device
{
	public interface IDeviceFinder : IXmlLoadable, IXmlWriteable
	{
		string ConfigName
		{ get; set; }

		IList AllDevices
		{ get; }

		IList DetectedDevices
		{ get; }

		IList FindDevices();

		void AutoConfigure(IWin32Window message_owner, IDevice device);
	}
}
