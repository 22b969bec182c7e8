using System;
using System.IO;
using UnityEngine;

/// <summary>
/// ファイル操作クラス.
/// </summary>
public class FileManager
{
	public static int MODE_WRITE = 0;
	public static int MODE_READ = 1;

	private FileStream file = null;
	private Stream stream = null;
	/// <summary>
	/// When true, every multi-byte value is byte-reversed on write and read, so the file always
	/// holds big-endian order on any device. For example, WriteInt(1) stores 00 00 00 01.
	/// </summary>
	private bool isLittleEndian = false;

	/// <summary>
	/// 指定したnameのファイルを削除します.
	/// </summary>
	/// <param name="name">ファイル名</param>
	public void Delete(string name)
	{
		// Uses the same path rule as Exists and GetPath: "/" is added only when persistentDataPath
		// lacks one, so all three resolve the same file.
		string path = Application.persistentDataPath;
		if (! path.EndsWith("/")) {
			path += "/";
		}
		path += name;

		if (Exists(name)) {
			File.Delete(path);
		}
	}

	/// <summary>
	/// 指定したnameのファイルが存在するか確認します.
	/// </summary>
	/// <param name="name">ファイル名</param>
	/// <returns>true:存在している false:存在していない</returns>
	public bool Exists(string name)
	{
		string path = Application.persistentDataPath;
		if (! path.EndsWith("/")) {
			path += "/";
		}
		path += name;

		if (File.Exists(path)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 指定したnameのファイルのパスを返します.
	/// </summary>
	/// <param name="name">ファイル名</param>
	/// <returns>指定したnameのファイルのパス</returns>
	public string GetPath(string name)
	{
		string path = Application.persistentDataPath;
		if (! path.EndsWith("/")) {
			path += "/";
		}
		path += name;

		return path;
	}

	/// <summary>
	/// 指定したnameのファイルをmodeで指定されたモードで開きます.
	/// persistentDataPathが基準になります.
	/// </summary>
	/// <param name="name">ファイル名</param>
	/// <param name="mode">モード FileManager.MODE_WRITE/FileManager.MODE_READ</param>
	/// <returns>true:ファイルオープン成功 false:ファイルオープン失敗</returns>
	public bool Open(string name, int mode)
	{
		return Open(Application.persistentDataPath, name, mode);
	}

	/// <summary>
	/// 指定したpathのnameのファイルをmodeで指定されたモードで開きます.
	/// </summary>
	/// <param name="path">パス</param>
	/// <param name="name">ファイル名</param>
	/// <param name="mode">モード FileManager.MODE_WRITE/FileManager.MODE_READ</param>
	/// <returns>true:ファイルオープン成功 false:ファイルオープン失敗</returns>
	public bool Open(string path, string name, int mode)
	{
		try {
			// An already open handle is closed first, so reopening never leaves the previous file
			// open.
			if (file != null || stream != null) {
				Close();
			}

			string filePath = path;
			if (! filePath.EndsWith("/")) {
				filePath += "/";
			}
			filePath += name;

			if (mode == FileManager.MODE_WRITE) {
				// Create truncates an existing file. Open throws when the file is missing, and the
				// catch below turns that into false.
				file = File.Open(filePath, FileMode.Create);
			} else if (mode == FileManager.MODE_READ) {
				file = File.Open(filePath, FileMode.Open);
			}
			// stream is the same object as file, and all reads, writes and seeks go through
			// stream.
			stream = file;

			// デバイスの情報よりエンディアンを調整するか決める
			isLittleEndian = BitConverter.IsLittleEndian;

			return true;
		} catch {
			Close();
		}

		return false;
	}

	/// <summary>
	/// 現在開いているファイルのサイズを返します.
	/// </summary>
	/// <returns>ファイルサイズ</returns>
	public long Size()
	{
		return file.Length;
	}

	/// <summary>
	/// シーク位置を現在位置からpositionで指定した分だけ移動します.
	/// </summary>
	/// <param name="position">移動量</param>
	public void Seek(long position)
	{
		stream.Seek(position, SeekOrigin.Current);
	}

	/// <summary>
	/// 開いているファイルを閉じます.
	/// </summary>
	public void Close()
	{
		if (stream != null) {
			// Both fields refer to the same FileStream, so it is closed twice; closing an already
			// closed FileStream does nothing.
			stream.Close();
		}
		stream = null;

		if (file != null) {
			file.Close();
		}
		file = null;
	}

	/// <summary>
	/// 開いているファイルにbufferで指定したデータを書き込みます.
	/// </summary>
	/// <param name="buffer">書き込みデータ</param>
	public void Write(byte[] buffer)
	{
		stream.Write(buffer, 0, buffer.Length);
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを1バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteByte(byte val)
	{
		stream.WriteByte(val);
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを1バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteBool(bool val)
	{
		// Stored as 1 or 0. ReadBool treats any non-zero byte as true.
		stream.WriteByte(val ? (byte)1 : (byte)0);
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを2バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteShort(short val)
	{
		WriteBytesInternal(BitConverter.GetBytes(val));
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを4バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteInt(int val)
	{
		WriteBytesInternal(BitConverter.GetBytes(val));
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを8バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteLong(long val)
	{
		WriteBytesInternal(BitConverter.GetBytes(val));
	}

	/// <summary>
	/// 開いているファイルにvalで指定したデータを4バイト書き込みます.
	/// </summary>
	/// <param name="val">書き込みデータ</param>
	public void WriteFloat(float val)
	{
		WriteBytesInternal(BitConverter.GetBytes(val));
	}
	
	/// <summary>
	/// 内部書き込み処理.
	/// </summary>
	/// <param name="buffer">書き込みバッファ</param>
	private void WriteBytesInternal(byte[] buffer)
	{
		if (isLittleEndian) {
			// GetBytes returns a new array, so reversing it in place affects nothing else.
			Array.Reverse(buffer);
		}
		Write(buffer);
	}

	/// <summary>
	/// 開いているファイルから読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public byte[] Read()
	{
		// The array is sized to the full stream length but filled from the current position, so it
		// holds the whole file only when read from position 0.
		byte[] buff = new byte[stream.Length];
		stream.Read(buff, 0, buff.Length);
		return buff;
	}

	/// <summary>
	/// 開いているファイルから読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public byte[] Read(byte[] val)
	{
		stream.Read(val, 0, val.Length);
		return val;
	}

	/// <summary>
	/// 開いているファイルから1バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public byte ReadByte()
	{
		// ReadByte returns -1 at end of stream, and this cast turns that into 255.
		return (byte)stream.ReadByte();
	}

	/// <summary>
	/// 開いているファイルから1バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public bool ReadBool()
	{
		return ReadByte() != 0;
	}

	/// <summary>
	/// 開いているファイルから2バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public short ReadShort()
	{
		return System.BitConverter.ToInt16(ReadBytesInternal(2), 0);
	}

	/// <summary>
	/// 開いているファイルから4バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public int ReadInt()
	{
		return BitConverter.ToInt32(ReadBytesInternal(4), 0);
	}

	/// <summary>
	/// 開いているファイルから8バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public long ReadLong()
	{
		return System.BitConverter.ToInt64(ReadBytesInternal(8), 0);
	}

	/// <summary>
	/// 開いているファイルから4バイト読み込みます.
	/// </summary>
	/// <returns>読み込んだデータ</returns>
	public float ReadFloat()
	{
		return System.BitConverter.ToSingle(ReadBytesInternal(4), 0);
	}

	/// <summary>
	/// 内部読込処理.
	/// </summary>
	/// <param name="count">読み込みバイト数</param>
	private byte[] ReadBytesInternal(int count)
	{
		byte[] buff = new byte[count];
		this.Read(buff);
		// Undoes the reversal done on write, so ReadInt on 00 00 00 01 yields 1.
		if (isLittleEndian) {
			Array.Reverse(buff);
		}
		return buff;
	}
}
