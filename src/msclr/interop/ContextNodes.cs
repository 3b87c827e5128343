/*
 * A derived class hides the base's static _Needs_Context true with its own false.
 */
namespace msclr
{
	namespace interop
	{
		internal class context_node_base
		{
			public static bool _Needs_Context = true;
		}
	}
}

namespace msclr
{
	namespace interop
	{
		internal class ContextNodeWithoutContext : context_node_base
		{
			public static bool _Needs_Context = false;
		}
	}
}
