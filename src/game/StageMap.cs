using data;
using form;
using java.io;
using kairo.unity.util;
using main;

namespace game
{
    public class StageMap
    {
        private const int
            SLOT_LEFT = 20,
            SLOT_SPAN = 30,
            SLOT_TOP = 160,
            SLOT_STEP = 16,
            BAR_MARGIN = 16;

        public StageData stage_;
        public bool kyodaika_;

        public StageMap(Human target)
        {
        }

        public void LoadMap()
        {
            stage_ = AppData.GetInstance().currentStage_;
        }

        public void Setup()
        {
            kyodaika_ = stage_.Check(StageData.FLAG_KYODAIKA);
        }

        // Positions are on the stage; StageForm.Init sets camX_ to -VIEW_W/2, where the screen's left
        // edge then stands. Each index owns one slot whatever the others' state.
        public static float[] GetResidentPos(int index, int num)
        {
            return new float[] { SLOT_LEFT + index * SLOT_SPAN - StageForm.VIEW_W / 2, SLOT_TOP + (index % 2) * SLOT_STEP };
        }

        // The slots share out the screen width left of the side bar, on a line just above the bottom bar.
        public float[] GetResidentPosKyodaika(int left, int bottom, int index, int num)
        {
            return new float[] { left * (2 * index + 1) / (2 * num) - StageForm.VIEW_W / 2, bottom - BAR_MARGIN };
        }

        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteInt(os, stage_ == null ? -1 : stage_.id_);
            StreamUtil.WriteBoolean(os, kyodaika_);
        }

        public void Deserialize(InputStream stream)
        {
            int id = StreamUtil.ReadInt(stream);
            stage_ = id < 0 ? null : AppData.GetInstance().stageData_[id];
            kyodaika_ = StreamUtil.ReadBoolean(stream);
        }
    }
}
