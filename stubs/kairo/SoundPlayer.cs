// Stand-in for kairo.unity.sound.SoundPlayer: nothing sounds; volume, mute and BGM changes are recorded for the host.
namespace kairo.unity.sound {

public class SoundPlayer {
    private static readonly SoundPlayer instance_ = new SoundPlayer();
    internal int bgm_ = -1;

    public static SoundPlayer GetInstance() { return instance_; }

    public void SetVolume(int channel, int volume) { Host.Record("volume: " + channel + " " + volume); }
    public void SetMute(int channel, bool mute) { Host.Record("mute: " + channel + " " + mute); }

    public void PlayBgm(int id) {
        if (id != bgm_) {
            bgm_ = id;
            Host.Record("bgm: " + id);
        }
    }
}

}
