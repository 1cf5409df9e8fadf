// Replacement for java.lang.Thread: runs a JRunnable on a real background thread.
namespace java.lang {
using System;
using System.Collections.Generic;
using System.Threading;

public class JThread {
    private static readonly List<Thread> started_ = new List<Thread>();
    private readonly Thread thread_;

    public JThread(JRunnable target) {
        thread_ = new Thread(target.Run) { IsBackground = true };
    }

    public void Start() {
        lock (started_) {
            started_.Add(thread_);
            thread_.Start();
        }
    }

    // Waits up to ms in all for every started thread to end; true when none is left running.
    public static bool JoinAll(int ms) {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (true) {
            Thread t;
            lock (started_) {
                started_.RemoveAll(x => !x.IsAlive);
                if (started_.Count == 0) {
                    return true;
                }
                t = started_[0];
            }
            TimeSpan left = end - DateTime.UtcNow;
            if (left <= TimeSpan.Zero || !t.Join(left)) {
                return false;
            }
        }
    }
}

}
