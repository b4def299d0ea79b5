namespace QuitSmoking2018.Classes {
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// A counting semaphore for awaiting callers: WaitAsync completes at once while a slot is
    /// free, otherwise the caller waits in line until Release hands it a slot.
    /// </summary>
    public class AsyncSemaphore {
        private static readonly Task s_completed = Task.FromResult(true);
        private readonly Queue<TaskCompletionSource<bool>> m_waiters = new Queue<TaskCompletionSource<bool>>();
        private int m_currentCount;

        public AsyncSemaphore(int initialCount) {
            m_currentCount = initialCount;
        }

        public Task WaitAsync() {
            lock (m_waiters) {
                if (m_currentCount > 0) {
                    --m_currentCount;
                    return s_completed;
                }
                var waiter = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                m_waiters.Enqueue(waiter);
                return waiter.Task;
            }
        }

        public void Release() {
            TaskCompletionSource<bool> toRelease = null;
            lock (m_waiters) {
                if (m_waiters.Count > 0) {
                    toRelease = m_waiters.Dequeue();
                } else {
                    ++m_currentCount;
                }
            }
            if (toRelease != null) {
                toRelease.SetResult(true);
            }
        }
    }
}
