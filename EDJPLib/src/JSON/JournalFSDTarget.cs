/*
 * Maps a jump-target entry. StarClass starts as an empty string rather than null.
 */
namespace EDJPLib.JSON
{
	public class JournalFSDTarget 
	{
		public string Name { get; set; }
		public UInt64 SystemAddress { get; set; }
		public string StarClass { get; set; }
		public int? RemainingJumpsInRoute { get; set; }

	public JournalFSDTarget()
		{
			this.StarClass = string.Empty;
		}
	}

}
