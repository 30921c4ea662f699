// Stand-in for the Adman ad SDK's id and data types, which the sources name and never call: empty.
namespace Adman
{
	public class AdmanId { }

	public class UserId { }

	public class AdmanData { }
}
