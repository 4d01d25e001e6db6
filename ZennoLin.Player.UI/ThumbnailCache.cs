/*
 * Keeps an in-memory, least-recently-used set of thumbnail images keyed by day, hour and index,
 * loading them from an ImageDb on a background thread. GetImage returns a loaded image at once, or
 * it queues a request and returns null. The worker thread started by Start takes requests in
 * arrival order, reads each image, stores it and raises OnImageReady so the caller can ask again.
 * When the queue is empty, the worker trims the cache one item at a time toward CacheCapacity. One
 * lock taken on _requestQueue guards all three collections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Diagnostics;

using ZennoLin.Common;

namespace ZennoLin.Player.UI
{
    public class ThumbnailCache : IDisposable
    {
        /// <summary>
        /// Identifies one thumbnail. LinkedList Find, Contains and Remove match items through
        /// Equals, so separately built items with the same Date (time part included), Hour and
        /// Index count as the same request or cache entry.
        /// </summary>
        private class RequestQueueItem
        {
            public DateTime Date;
            public short Hour;
            public short Index;

            public override bool Equals(object obj)
            {
                if (((RequestQueueItem)obj).Date != this.Date)
                    return false;
                if (((RequestQueueItem)obj).Hour != this.Hour)
                    return false;
                if (((RequestQueueItem)obj).Index != this.Index)
                    return false;
                return true;
            }

            public override int GetHashCode()
            {
                return Date.GetHashCode() + Hour + Index;
            }
        }

        public delegate void ImageReady(DateTime Date, short Hour, short Index);
        /// <summary>
        /// Raised on the cache worker thread after each load attempt while an image store is set,
        /// not on the thread that called GetImage.
        /// </summary>
        public event ImageReady OnImageReady;

        private ImageDb _imagedb;
        private Thread _cacheThread;
        private AutoResetEvent _requestPending;

        /// <summary>
        /// Images nested by day (Date.Date), then hour, then index. Inner dictionaries are created
        /// on first load and removed when eviction empties them.
        /// </summary>
        private Dictionary<DateTime, Dictionary<short, Dictionary<short, Image>>> _cacheObject;
        /// <summary>
        /// Pending loads in arrival order, with no duplicates. It is also the lock object for all
        /// cache state, so it is created once and never replaced.
        /// </summary>
        private LinkedList<RequestQueueItem> _requestQueue;
        /// <summary>
        /// Recency order of loaded images: the front is the most recently loaded or read, and the
        /// back is the next to be evicted.
        /// </summary>
        private LinkedList<RequestQueueItem> _cachedItems;

        // Memory managment
        private int _cacheReadDelay = 35; // Max number of disk reads per second is 1000 / CacheReadDelay
        private int _cacheIdleDelay = 350; // Wait for 'CacheIdleDelay' milli seconds before allocating memory
        private int _cacheCapacity = 400; // Hard limit cache will always be less then CacheCapacity images

        /// <summary>
        /// Set by StopThread and checked by the worker at the top of each loop and after it wakes.
        /// </summary>
        private bool _stopping;

        public ThumbnailCache()
            : base()
        {
            // ResetCache must run first because it creates the collections, including
            // _requestQueue, which every other method locks on.
            ResetCache();
            _requestPending = new AutoResetEvent(false);
        }

        public void Start()
        {
            _stopping = false;
            _cacheThread = new Thread(CacheThread);
            _cacheThread.Start();
        }

        public void SetImageDb(ImageDb Db, bool Reset)
        {
            _imagedb = Db;
            if (Reset) ResetCache();
        }

        private void StopThread()
        {
            if (_cacheThread != null)
            {
                _stopping = true;
                // Wakes the worker if it is blocked in WaitOne so it sees _stopping. Join then
                // also waits out any read or sleep in progress.
                _requestPending.Set();

                _cacheThread.Join();

                _cacheThread = null;
            }
        }

        public Image GetImage(DateTime Date, short Hour, short Index)
        {
            lock (_requestQueue)
            {
                RequestQueueItem queueItem = new RequestQueueItem();
                queueItem.Date = Date;
                queueItem.Hour = Hour;
                queueItem.Index = Index;

                // In cache
                if (_cacheObject.ContainsKey(Date.Date) && _cacheObject[Date.Date].ContainsKey(Hour) && _cacheObject[Date.Date][Hour].ContainsKey(Index))
                {
                    // Moves the entry to the front of the recency list so that eviction, which
                    // takes from the back, removes it last.
                    LinkedListNode<RequestQueueItem> cacheEntry = _cachedItems.Find(queueItem);
                    if (cacheEntry != null) _cachedItems.Remove(cacheEntry);
                    _cachedItems.AddFirst(queueItem);

                    return _cacheObject[Date.Date][Hour][Index];
                }

                // Add new request to queue
                else if (!_requestQueue.Contains(queueItem))
                {
                    _requestQueue.AddLast(queueItem);
                    _requestPending.Set();
                }
            }

            // Still loading, don't worry
            return null;
        }

        public void ResetCache()
        {
            // Only the first call, from the constructor, allocates. Later calls clear in place so
            // the lock object stays the same.
            if(_requestQueue == null)
            {
                _requestQueue = new LinkedList<RequestQueueItem>();
                _cacheObject = new Dictionary<DateTime, Dictionary<short, Dictionary<short, Image>>>();
                _cachedItems = new LinkedList<RequestQueueItem>();
            }

            lock (_requestQueue)
            {
                _requestQueue.Clear();
                _cacheObject.Clear();
                _cachedItems.Clear();
            }
        }

        void CacheThread()
        {
            while (!_stopping)
            {
                RequestQueueItem cacheRequest = null;

                // Peeks without dequeuing. The request stays queued until the load below.
                lock (_requestQueue)
                {
                    if (_requestQueue.Count > 0)
                    {
                        cacheRequest = _requestQueue.First.Value;
                    }
                }

                if (cacheRequest != null)
                {
                    // The disk read happens while the lock is held, so GetImage calls block until
                    // it finishes.
                    lock (_requestQueue)
                    {
                        // Get image from disk
                        if (_imagedb != null)
                        {
                            // Each index step is 15 seconds. For example, Hour 10 and Index 8 give
                            // 10:00:00 plus 120 seconds, so the image at 10:02:00 of that day is
                            // read.
                            DateTime RetrieveDate = new DateTime(cacheRequest.Date.Year, cacheRequest.Date.Month, cacheRequest.Date.Day, cacheRequest.Hour, 0, 0);
                            RetrieveDate = RetrieveDate.AddSeconds(cacheRequest.Index * 15);

                            if (!_cacheObject.ContainsKey(cacheRequest.Date.Date))
                            {
                                _cacheObject.Add(cacheRequest.Date.Date, new Dictionary<short, Dictionary<short, Image>>());
                            }

                            if (!_cacheObject[cacheRequest.Date.Date].ContainsKey(cacheRequest.Hour))
                            {
                                _cacheObject[cacheRequest.Date.Date].Add(cacheRequest.Hour, new Dictionary<short, Image>());
                            }

                            // An image already present is neither read again nor added a second
                            // time to the recency list.
                            if (!_cacheObject[cacheRequest.Date.Date][cacheRequest.Hour].ContainsKey(cacheRequest.Index))
                            {
                                _cacheObject[cacheRequest.Date.Date][cacheRequest.Hour].Add(cacheRequest.Index, _imagedb.Get(RetrieveDate));
                                _cachedItems.AddFirst(cacheRequest);
                            }

                            // The request is dequeued only after a load attempt with an image
                            // store present; without one it stays queued and the loop keeps
                            // retrying it every CacheReadDelay. A reset between the two locks may
                            // have dropped it already, so it is removed by value, not as the head.
                            _requestQueue.Remove(cacheRequest);
                        }
                    }

                    // Notify Image ready
                    if (_imagedb != null && OnImageReady != null)
                    {
                        OnImageReady(cacheRequest.Date, cacheRequest.Hour, cacheRequest.Index);
                    }

                    // Spaces reads apart: with the default 35 ms, there are at most about 28 reads
                    // per second.
                    Thread.Sleep(_cacheReadDelay);
                }
                else
                {
                    // Blocks until a new request, a stop, or an eviction round signals the event.
                    _requestPending.WaitOne();

                    // Memory Management
                    if (!_stopping)
                    {
                        ReleaseExcessCacheItems();
                        Thread.Sleep(_cacheIdleDelay);
                    }
                }
            }
        }

        /// <summary>
        /// Evicts only the least recently used image per call and removes its hour and day
        /// dictionaries once they are empty. Setting the event makes the idle worker come straight
        /// back here after its idle sleep. With capacity 400 and 403 images, three rounds run,
        /// CacheIdleDelay apart, leaving 400.
        /// </summary>
        private void ReleaseExcessCacheItems()
        {
            lock (_requestQueue)
            {
                Trace.WriteLine(string.Format("cache capacity {0}", _cachedItems.Count));
                if (_cachedItems.Count > _cacheCapacity)
                {
                    LinkedListNode<RequestQueueItem> queueItem = _cachedItems.Last;
                    RequestQueueItem req = queueItem.Value;
                    Trace.WriteLine(string.Format("deleting from cache date {0} hour {1} index {2}", req.Date.Date, req.Hour, req.Index));
                    if (_cacheObject[req.Date.Date][req.Hour].ContainsKey(req.Index))
                    {
                        _cacheObject[req.Date.Date][req.Hour].Remove(req.Index);
                        if (_cacheObject[req.Date.Date][req.Hour].Count == 0)
                        {
                            _cacheObject[req.Date.Date].Remove(req.Hour);
                            if (_cacheObject[req.Date.Date].Count == 0)
                            {
                                _cacheObject.Remove(req.Date.Date);
                            }
                        }
                    }
                    _cachedItems.Remove(queueItem);

                    // immediately release next possible item 
                    _requestPending.Set();
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            StopThread();
            // Closed only after the worker has ended, since the worker waits on and sets this
            // event.
            _requestPending.Close();
        }

        #endregion

        /// <summary>
        /// Drops pending loads but keeps images already cached.
        /// </summary>
        internal void ResetRequestQueue()
        {
            lock (_requestQueue)
            {
                _requestQueue.Clear();
            }
        }

        #region CacheCapacity

        /// <summary>
        /// Hard limit, cache will hold less or equal CacheCapacity images.
        /// </summary>
        public int CacheCapacity
        {
            get { return _cacheCapacity; }
            set { _cacheCapacity = value; }
        }
        
        #endregion

        #region CacheIdleDelay

        /// <summary>
        /// Wait for 'CacheIdleDelay' milli seconds before allocating memory
        /// To reduce excess cache inflation.
        /// </summary>
        public int CacheIdleDelay
        {
            get { return _cacheIdleDelay; }
            set { _cacheIdleDelay = value; }
        }

        #endregion

        #region CacheReadDelay

        /// <summary>
        /// Max number of disk reads per second can be calculated by 1000 / CacheReadDelay
        /// </summary>
        public int CacheReadDelay
        {
            get { return _cacheReadDelay; }
            set { _cacheReadDelay = value; }
        }

        #endregion

    }
}
