// Replacement for kairo.unity.io.RecordStore: store N, record M is the file <GAME_SAVE_DIR>/<N>/<M> (default ./save).
namespace kairo.unity.io {
using System;
using System.IO;

public class RecordStore {
    private readonly int id_;

    private RecordStore(int id) { id_ = id; }

    public static RecordStore OpenRecordStore(int id) { return new RecordStore(id); }

    public static byte[] ReadRecord(int storeId, int recordId) {
        string path = Path.Combine(Dir(storeId), recordId.ToString());
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    public static void SetListener(object listener) { }

    public byte[] ReadRecord(int recordId) { return ReadRecord(id_, recordId); }

    public void WriteRecord(int recordId, byte[] data) {
        Directory.CreateDirectory(Dir(id_));
        File.WriteAllBytes(Path.Combine(Dir(id_), recordId.ToString()), data);
    }

    public void CloseRecordStore() { }

    public void RemoveAllRecord() {
        string dir = Dir(id_);
        if (Directory.Exists(dir)) {
            Directory.Delete(dir, true);
        }
    }

    private static string Dir(int storeId) {
        string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        return Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, storeId.ToString());
    }
}

}
