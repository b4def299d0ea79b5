/*
 * Awaitable mutual exclusion: LockAsync waits on a semaphore created with a count of one and
 * returns a Releaser, whose Dispose releases that semaphore, so the lock is held for the span of a
 * using block.
 */
namespace QuitSmoking2018.Classes {
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class AsyncLock {
        private readonly AsyncSemaphore m_semaphore;
        private readonly Task<Releaser> m_releaser;

        public AsyncLock() {
            m_semaphore = new AsyncSemaphore(1);
            // Cached, so a wait that completes at once returns this finished task without
            // allocating a new one.
            m_releaser = Task.FromResult(new Releaser(this));
        }

        public Task<Releaser> LockAsync() {
            var wait = m_semaphore.WaitAsync();
            return wait.IsCompleted ?
                    m_releaser :
                    wait.ContinueWith((_, state) => new Releaser((AsyncLock)state), this, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        public struct Releaser : IDisposable {
            private readonly AsyncLock m_toRelease;

            internal Releaser(AsyncLock toRelease) {
                m_toRelease = toRelease;
            }

            public void Dispose() {
                // A default Releaser has a null field, so disposing it releases nothing.
                if (m_toRelease != null) {
                    m_toRelease.m_semaphore.Release();
                }
            }
        }
    }
}
