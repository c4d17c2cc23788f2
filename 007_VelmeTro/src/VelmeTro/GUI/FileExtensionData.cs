/*
 * Pairs a file extension with its description; the constructor takes the description first.
 */
namespace VelmeTro.GUI
{
	public class FileExtensionData
	{
		public string Extension;
		public string Description;

		public FileExtensionData(string description,string extension)
		{
			this.Extension = extension;
			this.Description = description;
		}
	}
}
