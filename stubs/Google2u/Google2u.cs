// Stand-in for the Google2u plug-in's runtime interfaces (not to be had here): what the generated table classes implement.
namespace Google2u
{
	public interface IGoogle2uRow
	{
		string GetStringData(string colID);
	}

	public interface IGoogle2uDB
	{
		IGoogle2uRow GetGenRow(string rowString);
	}
}
