/*
 * Declares a hidden COM-imported interface under a fixed GUID; it has no members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib
{
    [CompilerGenerated]
	[Guid("C17A4768-6554-48C2-A7A3-8DD07B7C2A54")]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComImport]
	public interface events_Event
	{
	}
}
