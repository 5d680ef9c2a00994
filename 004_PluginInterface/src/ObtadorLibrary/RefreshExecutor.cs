/*
 * Caches invokers per integer execution type and periodically evicts entries that have gone
 * unused. StoreInvoker puts a non-static invoker in its bucket's single slot and a static one in a
 * map keyed by the method's declaring type. GetInvoker searches them in that same order and counts
 * each hit. Every 501st store triggers Refresh, which removes the sampled buckets whose hit count
 * has not changed since they were sampled. It then samples a new batch of about a fifth of the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ObtadorLibrary
{
    sealed class RefreshExecutor
    {
        int _refreshCount = 0;
        Dictionary<int, Bucket> _invokerCache;
        List<Bucket> _headCache;

        /// <summary>
        /// Entry for one execution type, with the hit counters Refresh uses to judge whether the
        /// entry is still in use.
        /// </summary>
        class Bucket
        {
            public CachedInvoker Invoker;
            public Dictionary<Type, CachedInvoker> SubClasses;
            public bool HasSubClass;
            /// <summary>
            /// Counts successful lookups; Refresh compares it with the snapshot in
            /// _runCountAtRefresh, where 0 also marks the bucket as free to be sampled.
            /// </summary>
            public long _runCount;
            public long _runCountAtRefresh;
            public long _survivedRefreshes;
            public int EID;

            public Bucket(int eid) { EID = eid; }
        }

        public RefreshExecutor()
        {
            _invokerCache = new Dictionary<int, Bucket>();
        }

        /// <summary>
        /// Returns null if there is no bucket, or if there is neither a non-static invoker nor a
        /// static one for the method's declaring type; a hit increments the bucket's run count.
        /// </summary>
        public CachedInvoker GetInvoker(int executionType, MethodBase methodInfo)
        {
            CachedInvoker retval;

            Bucket invokerData;
            if (_invokerCache.TryGetValue(executionType, out invokerData) == true)
            {
                if (invokerData.Invoker != null)
                {
                    retval = invokerData.Invoker;
                    invokerData._runCount++;
                }
                else if (invokerData.HasSubClass)
                {
                    Type classType = methodInfo.DeclaringType;
                    CachedInvoker subClassInvoke;
                    if (invokerData.SubClasses.TryGetValue(classType, out subClassInvoke))
                    {
                        retval = subClassInvoke;
                        invokerData._runCount++;
                    }
                    else
                    {
                        retval = null;
                    }
                }
                else
                {
                    retval = null;
                }
            }
            else
            {
                retval = null;
            }

            return retval;
        }

        public void StoreInvoker(int executionType, MethodBase methodInfo, CachedInvoker invoker)
        {
            // Refresh runs before the store, so a bucket created by this call cannot be in the
            // sample checked in this pass.
            if (++_refreshCount > 500)
            {
                _refreshCount = 0;
                Refresh();
            }

            Bucket invokerData;
            if (_invokerCache.TryGetValue(executionType, out invokerData) == false)
            {
                invokerData = new Bucket(executionType);
                _invokerCache.Add(executionType, invokerData);
            }
            if (invoker.IsStatic)
            {
                invokerData.HasSubClass = true;
                if (invokerData.SubClasses == null)
                    invokerData.SubClasses = new Dictionary<Type, CachedInvoker>();
                // Add throws if the same declaring type is stored twice under one execution type.
                invokerData.SubClasses.Add(methodInfo.DeclaringType, invoker);
            }
            else
                invokerData.Invoker = invoker;
        }

        void Refresh()
        {
            // Taking the size before eviction means removals in this pass don't shrink the next
            // sample.
            int cachePeekSize = _invokerCache.Count;

            // remove invokers that were not run since the last refresh
            if (_headCache != null)
            {
                foreach (var item in _headCache)
                {
                    // An unchanged count means no hit since sampling, so the bucket and its
                    // invokers are dropped.
                    if (item._runCount == item._runCountAtRefresh)
                    {
                        _invokerCache.Remove(item.EID);
                    }
                    else
                    {
                        item._survivedRefreshes++;
                        // Resetting the snapshot to 0 lets the survivor be sampled again below.
                        item._runCountAtRefresh = 0;
                    }
                }
            }

            // The sample is 20% of the cache, rounded: 12 buckets give 2.4, so 2; 50 give 10.
            int listCapacity = Convert.ToInt32((cachePeekSize * 20d) / 100d);
            if (listCapacity > 1000) // do not store more than 1000
                listCapacity = 1000;
            _headCache = new List<Bucket>(listCapacity);

            // make list of the invokers to check at the next refresh
            foreach (var item in _invokerCache.Values)
            {
                if (_headCache.Count >= listCapacity)
                    break;
                // Buckets that have survived more than three refreshes are never sampled again, so
                // they are never evicted.
                if (item._survivedRefreshes <= 3)
                {
                    if (item._runCountAtRefresh == 0)
                    {
                        item._runCountAtRefresh = item._runCount;
                        _headCache.Add(item);
                    }
                }
            }
        }
    }
}
