// Replacement for kairo.unity.io.SaveRecorder: holds the game and system saves; the system save is store 1, record 1.
namespace kairo.unity.io {

public class SaveRecorder {
    public Property save_;
    public Property sysSave_;

    public void SaveSystem() {
        RecordStore rs = RecordStore.OpenRecordStore(1);
        rs.WriteRecord(1, sysSave_.ToByteArray());
        rs.CloseRecordStore();
    }

    public virtual void OnSaveGame(bool auto) { }
}

}
