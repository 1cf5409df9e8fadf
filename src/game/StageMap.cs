using System;
using data;
using java.io;
using kairo.unity.util;
using main;

namespace game
{
    public class StageMap
    {
        private const int
            SLOT_LEFT = 40,
            SLOT_SPAN = 30,
            SLOT_TOP = 160,
            SLOT_STEP = 16,
            BAR_MARGIN = 16;

        public Human target_;
        public StageData stage_;
        public bool kyodaika_;

        public StageMap(Human target)
        {
            target_ = target;
        }

        public void LoadMap()
        {
            stage_ = AppData.GetInstance().currentStage_;
        }

        public void Setup()
        {
            kyodaika_ = stage_ != null && stage_.Check(StageData.FLAG_KYODAIKA);
        }

        // Each index owns one slot whatever the others' state; indexes past the count take the last slot.
        public static float[] GetResidentPos(int index, int num)
        {
            int i = Math.Max(0, Math.Min(index, num - 1));
            return new float[] { SLOT_LEFT + i * SLOT_SPAN, SLOT_TOP + (i % 2) * SLOT_STEP };
        }

        // The slots share out the width left of the side bar, on a line just above the bottom bar.
        public float[] GetResidentPosKyodaika(int left, int bottom, int index, int num)
        {
            int i = Math.Max(0, Math.Min(index, num - 1));
            return new float[] { left * (2 * i + 1) / (2 * num), bottom - BAR_MARGIN };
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
