// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project uses.
namespace braratroNet.Common.Enums
{
	public enum GuestCategoryMasksMode
	{
		Disabled,
		Enabled
	}
}
