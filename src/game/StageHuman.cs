/*
 * A fighter on the stage: id, hit points, state, a float position, a drawn-scale override and flag
 * bits, plus a command script. Built from a Human, it takes that human's id and START_HP. Built
 * from null, it keeps zeros until the caller sets its fields. Commands are int arrays appended to
 * a script, with the command kind first. The script is not saved.
 */
using java.io;
using java.util;
using kairo.unity.util;

namespace game
{
    public class StageHuman
    {
        public const int
            CMD_STATE = 0,
            CMD_WAIT = 1;
        public const int SCALE = 100;
        public const int START_HP = 100;

        public int id_;
        public int hp_;
        public int state_;
        public float x_;
        public float y_;
        public int overwriteScale_;
        public int flag_;
        public Vector script_ = new Vector();

        public StageHuman(Human human)
        {
            if (human != null) {
                id_ = human.id_;
                hp_ = START_HP;
            }
        }

        public int GetHp()
        {
            return hp_;
        }

        public void ChangeState(int state)
        {
            state_ = state;
        }

        // The own scale; overwriteScale_, when set, is what gets drawn.
        public int GetScale()
        {
            return SCALE;
        }

        public void InitBattle()
        {
            state_ = 0;
            flag_ = 0;
            // Only state, flags and script are reset here; hp_ and position keep their values.
            script_ = new Vector();
        }

        public void InitSkill()
        {
        }

        public void AddCommandState(Vector script, int state)
        {
            script.AddElement(new int[] { CMD_STATE, state });
        }

        public void AddCommandWait(Vector script, int frame, bool flag)
        {
            // A wait of 30 frames with the flag set is stored as {1, 30, 1}.
            script.AddElement(new int[] { CMD_WAIT, frame, flag ? 1 : 0 });
        }

        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteInt(os, id_);
            StreamUtil.WriteInt(os, hp_);
            StreamUtil.WriteInt(os, state_);
            // Positions are cast to int, so an x of 12.7 reads back as 12.
            StreamUtil.WriteInt(os, (int)x_);
            StreamUtil.WriteInt(os, (int)y_);
            StreamUtil.WriteInt(os, overwriteScale_);
            StreamUtil.WriteInt(os, flag_);
        }

        public void Deserialize(InputStream stream)
        {
            id_ = StreamUtil.ReadInt(stream);
            hp_ = StreamUtil.ReadInt(stream);
            state_ = StreamUtil.ReadInt(stream);
            x_ = StreamUtil.ReadInt(stream);
            y_ = StreamUtil.ReadInt(stream);
            overwriteScale_ = StreamUtil.ReadInt(stream);
            flag_ = StreamUtil.ReadInt(stream);
        }
    }
}
