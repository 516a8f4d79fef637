using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib
{
	/// <summary>
	/// The type library's coclass interface: ArgWrapper holds the terminal object under this type,
	/// and argpayClass implements it.
	/// </summary>
	[Guid("2174D3EC-E583-45AD-A437-CFCB7A6EC028")]
	[CoClass(typeof(argpayClass))]
	[ComImport]
	public interface argpay : Iargpay, events_Event
	{
	}
}
