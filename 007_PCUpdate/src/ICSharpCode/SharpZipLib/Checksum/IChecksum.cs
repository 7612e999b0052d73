using System;

namespace ICSharpCode.SharpZipLib.Checksum
{
	/// <summary>
	/// Interface to compute a data checksum.
	/// </summary>
	public interface IChecksum
	{
		/// <summary>
		/// Resets the data checksum as if no update was ever called.
		/// </summary>
		void Reset();

		/// <summary>
		/// Returns the data checksum computed so far.
		/// </summary>
		long Value {
			// A long holds any unsigned 32-bit value without going negative. The value covers
			// every Update since the last Reset, so read it after the final Update.
			get;
		}

		/// <summary>
		/// Adds one byte to the data checksum.
		/// </summary>
		/// <param name="bval">
		/// the data value to add. The high byte of the int is ignored.
		/// </param>
		void Update(int bval);

		/// <summary>
		/// Updates the data checksum with the bytes taken from the array.
		/// </summary>
		/// <param name="buffer">
		/// Buffer an array of bytes
		/// </param>
		void Update(byte[] buffer);


		/// <summary>
		/// Adds the byte array to the data checksum.
		/// </summary>
		/// <param name = "segment">
		/// The chunk of bytes to add.
		/// </param>
		void Update(ArraySegment<byte> segment);
	}
}
