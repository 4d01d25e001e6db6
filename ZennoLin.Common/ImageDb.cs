/*
 * Stores PNG-encoded images keyed by timestamp in two files that share a base name: a .dat file
 * that grows as image bytes are appended, and a .idx file of 16-byte records holding ticks, offset
 * and size. An in-memory array mirrors the index and is kept sorted by ticks so that Get and
 * Delete can binary-search it. The path-taking constructor loads that array from disk, and Add and
 * Delete then extend or rewrite the .idx to match it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ZennoLin.Common
{
	public class ImageDb
	{
		/// <summary>
		/// Index entry whose CompareTo orders by Ticks only; Array.Sort and Array.BinarySearch rely
		/// on this, so two entries with equal ticks compare as equal.
		/// </summary>
		public struct ImageStoreData : IComparable
		{
			public long Ticks;
			public int FilePosition, FileSize;

			public int CompareTo(object obj)
			{
				ImageStoreData other = (ImageStoreData) obj; 

				if (Ticks < other.Ticks) return -1;
				else if (Ticks > other.Ticks) return 1;
				else return 0;
			}
			
		}
		/// <summary>
		/// Only the first _imagesCount slots are live, since the array can have spare capacity
		/// after Add grows it.
		/// </summary>
		ImageStoreData[] _imageStoreData ;
		int _imagesCount;
		string _baseFilename;

		

		public ImageDb()
		{
			_imagesCount = 0;
			_imageStoreData = new ImageStoreData[100];
		}

		public ImageDb(string Directory, DateTime Date)
		{
			// The .dat and .idx extensions are added to this base name later, so each calendar day
			// gets its own pair of files.
			_baseFilename = Directory + "\\thumbs-" + Date.ToString("yyyy-MM-dd");
			LoadIndex();
		}



		public void Add(DateTime Time, Image  Image)
		{
			// Capacity grows to twice the count plus one, so an empty array loaded from a missing
			// index goes 0, 1, 3, 7, 15.
			if (_imagesCount >= _imageStoreData.Length)
			{
				ImageStoreData[] NewImageStoreData = new ImageStoreData[_imagesCount*2+1];
				_imageStoreData.CopyTo(NewImageStoreData, 0);
				_imageStoreData = NewImageStoreData;
			}

			using (FileStream fsImage = new FileStream(_baseFilename + ".dat", FileMode.OpenOrCreate, FileAccess.Write ))
			{
				// The new image's offset is the current end of file, and the cast limits offsets
				// to the int range.
				int Position = (int) fsImage.Seek(fsImage.Length, SeekOrigin.Begin);

				MemoryStream memory = new MemoryStream();
				Image.Save(memory, ImageFormat.Png);
				// Position after Save is the encoded length, and GetBuffer can be longer than
				// that, so only Size bytes are written.
				int Size = (int) memory.Position;
				fsImage.Write(memory.GetBuffer(), 0, Size);

				_imageStoreData[_imagesCount].Ticks = Time.Ticks;
				_imageStoreData[_imagesCount].FilePosition = Position;
				_imageStoreData[_imagesCount].FileSize = Size;

				_imagesCount++;

				fsImage.Close();
			}

			// If we can append to index then it's faster but if we have to
			// break into thumbs list, we need to insert it.
			if (_imagesCount > 1 && _imageStoreData[_imagesCount-1].Ticks > _imageStoreData[_imagesCount-2].Ticks)
				AppendIndex();
			else
			{
				// A first or out-of-order entry leads to a sort of the live range and a full index
				// rewrite, while the append branch writes a single 16-byte record.
				Array.Sort(_imageStoreData, 0,_imagesCount);
				SaveIndex();
			}
		}



		public void Delete(DateTime Time)
		{
			ImageStoreData comp = new ImageStoreData();
			comp.Ticks = Time.Ticks;
			int Index;
				
			Index = Array.BinarySearch(_imageStoreData, 0, _imagesCount, comp);
			if (Index < 0)
				return;

			// Later entries shift down by one to keep the array sorted, and only the index entry
			// is removed while the image bytes stay in .dat.
			for ( int i=Index; i<_imagesCount-1; i++)
				_imageStoreData[i] = _imageStoreData[i+1];
			
			_imagesCount--;
			SaveIndex();
		}




		private void AppendIndex()
		{
			using (FileStream fileStream = new FileStream(_baseFilename + ".idx", FileMode.Append, FileAccess.Write ))
			using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
			{
				binaryWriter.Write(_imageStoreData[_imagesCount-1].Ticks);
				binaryWriter.Write(_imageStoreData[_imagesCount-1].FilePosition);
				binaryWriter.Write(_imageStoreData[_imagesCount-1].FileSize);
			}
		}


		private void SaveIndex()
		{
			using (FileStream fileStream = new FileStream(_baseFilename + ".idx", FileMode.Create, FileAccess.Write ))
			using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
			{
				for (int i=0; i<_imagesCount; i++)
				{
					binaryWriter.Write(_imageStoreData[i].Ticks);
					binaryWriter.Write(_imageStoreData[i].FilePosition);
					binaryWriter.Write(_imageStoreData[i].FileSize);
				}
			}
		}


		private void LoadIndex()
		{
			if (File.Exists(_baseFilename + ".idx"))
			{
				using (FileStream fileStream = new FileStream(_baseFilename + ".idx", FileMode.Open, FileAccess.Read ))
				{
					// Each record is 8+4+4 bytes, in the field order that SaveIndex and
					// AppendIndex write, and integer division drops any trailing partial record.
					_imageStoreData = new ImageStoreData[fileStream.Length/(8+4+4)];
					using (BinaryReader binaryReader = new BinaryReader(fileStream))
					{
						for (int i=0; i<_imageStoreData.Length; i++)
						{
							_imageStoreData[i].Ticks = binaryReader.ReadInt64();
							_imageStoreData[i].FilePosition = binaryReader.ReadInt32();
							_imageStoreData[i].FileSize = binaryReader.ReadInt32();
						}
					}
					_imagesCount = _imageStoreData.Length;
				}
			}
			else
			{
				_imageStoreData = new ImageStoreData[0];
				_imagesCount = 0; 
			}
		}



		public Bitmap Get(DateTime Time) 
		{
			ImageStoreData comp = new ImageStoreData();
			comp.Ticks = Time.Ticks;
			int Index;

			Index = Array.BinarySearch(_imageStoreData, 0, _imagesCount, comp);
			// Only an exact tick match finds an entry, and any other time falls through to return
			// null.
			if  (Index >= 0)
			{
				ImageStoreData isd = _imageStoreData[Index];
				using (FileStream fileStreamFile = new FileStream(_baseFilename + ".dat", FileMode.OpenOrCreate, FileAccess.Read ))
				{
					fileStreamFile.Seek(isd.FilePosition, SeekOrigin.Begin);
					byte[] buffer = new byte[isd.FileSize];
					fileStreamFile.Read(buffer, 0, isd.FileSize);
					MemoryStream memory = new MemoryStream(buffer);
					// The PNG bytes are read back from the offset and size recorded by Add.
					Bitmap image = new Bitmap(memory);
					fileStreamFile.Close();

					return image;
				}
			}
			return null;
		}
		
	}
}
