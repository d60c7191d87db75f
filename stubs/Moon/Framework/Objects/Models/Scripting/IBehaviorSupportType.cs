// Stand-in for the Moon engine's check of which sender types a behaviour accepts.
using System;

namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IBehaviorSupportType
	{
		bool SupportType(Type type);
	}
}
