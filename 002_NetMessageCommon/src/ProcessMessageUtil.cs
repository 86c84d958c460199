using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

/// <summary>
/// Memory shared by the processes of this machine: one memory-mapped file per name in the temp folder,
/// holding one T (all zero until first set).
/// </summary>
public static class ProcessMessageUtil
{
    public static T GetShareMem<T>(string name) where T : struct
    {
        T data;
        using (MemoryMappedFile map = Open<T>(name))
        using (MemoryMappedViewAccessor view = map.CreateViewAccessor())
        {
            view.Read(0, out data);
        }
        return data;
    }

    public static void SetShareMem<T>(string name, T data) where T : struct
    {
        using (MemoryMappedFile map = Open<T>(name))
        using (MemoryMappedViewAccessor view = map.CreateViewAccessor())
        {
            view.Write(0, ref data);
        }
    }

    private static MemoryMappedFile Open<T>(string name) where T : struct
    {
        string path = Path.Combine(Path.GetTempPath(), name + ".sharemem");
        return MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, Marshal.SizeOf<T>());
    }
}
