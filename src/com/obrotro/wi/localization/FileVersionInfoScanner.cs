using System;
using System.IO;
namespace com.obrotro.wi.localization{
	
	/// <summary> Utility class for performing raw byte analysis on executable files.  The
	/// class expects the pass to conform to the basic PE/PE+ image file format as
	/// defined by the following specifications:
	/// 
	/// <p><a
	/// href="http://support.microsoft.com/support/kb/articles/Q121/4/60.ASP">
	/// Microsoft Portable Executable and Common Object File Format Specification
	/// 6.0, Revision 8.0</a>
	/// 
	/// <p><a
	/// href="http://support.microsoft.com/support/kb/articles/Q140/8/16.ASP">
	/// Microsoft Visual Studio "Portable Executable and Common Object File Format
	/// Specification" v1.1b</a>
	/// 
	/// <p>This is accomplished mostly by locating certain blocks of raw data in
	/// the file and parsing through them directly.  This is useful in situations
	/// where it is impractical or impossible to actually load the main executable
	/// by any means--for example, when it contains 16-bit code.</p>
	/// 
	/// <p>NOTE: This utility is not robust enough to handle all distributed
	/// instances of executable files.  It can handle 32 bit, 64 bit and DLL (no
	/// technical distinction from EXE) files, and it has been tested successfully
	/// on multiple JDK versions with no version data.  However, it is possible
	/// that some files will choke the parser forcing this class to return null
	/// instead of the valid version number contained within.  In such a situation
	/// the file should be investigated further and this class updated.</p>
	/// 
	/// </summary>
	public partial class FileVersionInfoScanner
	{
		private const int WORD_LENGTH = 2;
		private const int DWORD_LENGTH = 4;
		
		/// <summary> The VS_FIXEDFILEINFO structure: 13 DWORDs, the signature first.</summary>
		private const int FIXED_FILE_INFO_LENGTH = 13 * DWORD_LENGTH;
		/// <summary> The structure's signature, 0xFEEF04BD in little-endian order. Bytes are signed here,
		/// so values above 127 are written as negatives.</summary>
		private static readonly sbyte[] FIXED_FILE_INFO_SIGNATURE = new sbyte[]{-67, 4, -17, -2};
		
		/// <summary> Finds the VS_FIXEDFILEINFO structure in the stream and reads the product
		/// version from it. The stream is read but not closed.
		/// 
		/// </summary>
		/// <param name="fs">the executable's data.
		/// </param>
		/// <returns> the product version (major.minor.build.revision), or null when the stream
		/// holds no such structure or it cannot be parsed.
		/// </returns>
		public virtual System.String parseProductVersion(java.io.InputStream fs)
		{
			if (!rewindStreamToAfterByteArray(fs, FIXED_FILE_INFO_SIGNATURE))
			{
				return null;
			}
			sbyte[] structBytes = new sbyte[FIXED_FILE_INFO_LENGTH];
			FIXED_FILE_INFO_SIGNATURE.CopyTo(structBytes, 0);
			try
			{
				int length = readFully(fs, structBytes, FIXED_FILE_INFO_SIGNATURE.Length);
				sbyte[] read = new sbyte[length];
				System.Array.Copy(structBytes, read, length);
				return parseFileInfoStruct(read);
			}
			catch (System.Exception)
			{
				return null;
			}
		}
		
		/// <summary> Reads the little-endian WORD at the offset.</summary>
		private int parseVersionNumber(sbyte[] structBytes, int offset)
		{
			return (structBytes[offset] & 255) | ((structBytes[offset + 1] & 255) << 8);
		}
		
		/// <summary> Reads into the buffer from the offset until it is full or the data ends, as a
		/// read may return fewer bytes than asked for. Returns how far the buffer is filled.
		/// </summary>
		private int readFully(java.io.InputStream fs, sbyte[] buffer, int offset)
		{
			int count;
			while (offset < buffer.Length && (count = fs.read(buffer, offset, buffer.Length - offset)) > 0)
			{
				offset += count;
			}
			return offset;
		}
		
		/// <summary> Reads through a file until it locates the specified byte array, in
		/// which case it advances the stream to the end of the array.  Returns
		/// false if it hits the end of the file without ever locating the
		/// full array.
		/// 
		/// </summary>
		/// <param name="fs">the stream to read and advance.
		/// </param>
		/// <param name="arrayToFind">the array to locate.
		/// 
		/// </param>
		/// <returns> whether or not the byte array was located.
		/// </returns>
		private bool rewindStreamToAfterByteArray(java.io.InputStream fs, sbyte[] arrayToFind)
		{
			// Sets up a Horspool-style skip table: each byte maps to its distance from the
			// pattern's end, and bytes absent from the pattern skip the full length.
			int findLength = arrayToFind.Length;
			int[] skip = new int[256];
			for (int i = 0; i < skip.Length; i++)
			{
				skip[i] = findLength;
			}
			for (int position = 0; position < findLength - 1; position++)
			{
				// The last pattern byte is left out so a match on it never gives a zero shift.
				skip[arrayToFind[position] & 255] = findLength - position - 1;
			}
			
			sbyte[] window = new sbyte[findLength];
			int j = findLength;
			int count = 0;
			try
			{
				do
				{
					// Keeps the unshifted tail of the window and refills only the j bytes freed at
					// the end.
					if (j < findLength)
					{
						for (int n = j; n < findLength; n++)
						{
							window[n - j] = window[n];
						}
					}
					
					// read the number of bytes needed to fill current buffer!
					count = readFully(fs, window, findLength - j);
					if (count < findLength)
						return false;
						
					bool succeeded = true;
					for (int m = findLength; m > 0; m--)
					{
						if (window[m - 1] != arrayToFind[m - 1])
						{
							succeeded = false;
							
							// A mismatch on the last byte uses the skip table; any earlier
							// mismatch advances by one byte only.
							j = (m == findLength)?skip[(window[m - 1] & 255)]:1;
							break;
						}
					}
					if (succeeded)
						return true;
				}
				while (count != -1);
			}
			catch (java.io.IOException)
			{
				return false;
			}
			return false;
		}
		
		/// <summary> Reads the VS_FIXEDFILEINFO structure to parse out the version number.
		/// 
		/// </summary>
		/// <param name="structBytes">the data to parse.
		/// </param>
		/// <returns> the version number of the file.
		/// </returns>
		/// <exception cref="java.lang.Exception">if the data is unexpectedly shorter than required
		/// or if the signature does not match a known VS_FFI_FILEFLAGSMASK pattern--the
		/// only thing we can sanely find in this portion of the FileVersionInfo struct.
		/// </exception>
		private System.String parseFileInfoStruct(sbyte[] structBytes)
		{
			// 24 bytes covers the signature, structure version and both file-version DWORDs.
			if (structBytes.Length < 24)
			{
				throw new java.lang.Exception("invalid data");
			}
			
			int counter = 0;
			// The signature must sit at the very start of the data passed in.
			if (!isSignatureValid(structBytes, counter))
			{
				throw new java.lang.Exception("invalid signature!");
			}
			counter += DWORD_LENGTH; //move pointer after 32 bit signature
			counter += DWORD_LENGTH; //move pointer after structure version
			counter += DWORD_LENGTH; //move pointer after file version MS DWORD
			counter += DWORD_LENGTH; //move pointer after file version LS DWORD
			
			int[] versionPieces = new int[4];
			versionPieces[1] = parseVersionNumber(structBytes, counter);
			counter += WORD_LENGTH; //move pointer after product version 2nd number
			versionPieces[0] = parseVersionNumber(structBytes, counter);
			counter += WORD_LENGTH; //move pointer after product version 1st number
			versionPieces[3] = parseVersionNumber(structBytes, counter);
			counter += WORD_LENGTH; //move pointer after product version 4th number
			versionPieces[2] = parseVersionNumber(structBytes, counter);
			counter += WORD_LENGTH; //move pointer after product version 3rd number
			
			return versionPieces[0] + "." + versionPieces[1] + "." + versionPieces[2] + "." + versionPieces[3];
		}
		
		/// <summary> Validate the 4 bytes signature present at the beginning of the
		/// VS_FFI_FILEFLAGSMASK section of a valid version-containing EXE.  See
		/// Offical Win32 documentation for the struct def
		/// 
		/// </summary>
		/// <param name="structBytes">all bytes contained in a valid VS_VERSION_INFO
		/// struct, starting at the first byte.
		/// </param>
		/// <param name="offset">the index of the first byte in structBytes that
		/// should be read in relation to the beginning of the signature.
		/// 
		/// </param>
		/// <returns> valid or not
		/// </returns>
		private bool isSignatureValid(sbyte[] structBytes, int offset)
		{
			for (int i = 0; i < FIXED_FILE_INFO_SIGNATURE.Length; i++)
			{
				if (structBytes[i + offset] != FIXED_FILE_INFO_SIGNATURE[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
