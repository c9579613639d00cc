/*
 * Saves and loads a Save object as one binary file in the persistent data folder. Both directions
 * walk Save's public fields in the same order through reflection, so the byte layout depends only
 * on field order, field types and array sizes. Arrays carry no length, so their sizes must match
 * between writing and reading. Fields of other types are skipped.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// セーブファイル. Save's public fields in declaration order, arrays at their fixed sizes
/// without length, written with BinaryWriter (int, bool, byte as BinaryWriter writes them).
/// </summary>
public class SaveFile
{
	const string FILE_NAME = "save.dat";

	Save _save;

	public SaveFile(Save save)
	{
		_save = save;
	}

	static FieldInfo[] fields()
	{
		// The order of Save's fields is the file layout, so reordering, adding or removing a field
		// makes older files load into the wrong fields.
		return typeof(Save).GetFields().OrderBy(f => f.MetadataToken).ToArray();
	}

	static string path()
	{
		return RaldanoUtility.getDataSavePath(string.Empty) + FILE_NAME;
	}

	public void save()
	{
		using (BinaryWriter w = new BinaryWriter(File.Create(path())))
		{
			foreach (FieldInfo f in fields())
			{
				object v = f.GetValue(_save);
				if (v is int)			w.Write((int)v);
				else if (v is bool)		w.Write((bool)v);
				else if (v is int[])	foreach (int x in (int[])v) w.Write(x);
				else if (v is bool[])	foreach (bool x in (bool[])v) w.Write(x);
				else if (v is byte[])	w.Write((byte[])v);
			}
		}
	}

	/// <summary>ファイルがなければ何もしない (clear の値のまま).</summary>
	public void load()
	{
		// Before the first save there is no file, and the Save object keeps its current values.
		if (!File.Exists(path()))
		{
			return;
		}
		using (BinaryReader r = new BinaryReader(File.OpenRead(path())))
		{
			foreach (FieldInfo f in fields())
			{
				object v = f.GetValue(_save);
				if (v is int)			f.SetValue(_save, r.ReadInt32());
				else if (v is bool)		f.SetValue(_save, r.ReadBoolean());
				else if (v is int[])	{ int[] a = (int[])v; for (int i = 0; i < a.Length; i++) a[i] = r.ReadInt32(); }
				else if (v is bool[])	{ bool[] a = (bool[])v; for (int i = 0; i < a.Length; i++) a[i] = r.ReadBoolean(); }
				else if (v is byte[])	r.ReadBytes(((byte[])v).Length).CopyTo((byte[])v, 0);
			}
		}
	}
}
