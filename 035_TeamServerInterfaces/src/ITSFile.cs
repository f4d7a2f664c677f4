/*
 * Describes a file item whose body is held as bytes or moved to and from file paths, with name,
 * extension, class metadata, download by revision, and save or update.
 */
using System.IO;

namespace TeamServer.Interfaces
{
	public interface ITSFile : IGenericClass
	{
		byte[] Body { get; set;}
		TeamServer.Configuration.Class Class { get;}
		int ClassID { get;}
		string Download(int revision, string filename);
		int Download(string filename);
		string FileExtention { get; set;}
		string FileName { get; set;}
		FileStream GetBody(string fileName);
		void New(string filename);
		void Save();
		void SetBody(string fileName);
		void Update();
	}
}
