// Stand-in for UniRx: Observable.Timer on engine time, Subscribe, AddTo and ReactiveProperty.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return new TimerObservable((float)dueTime.TotalSeconds);
        }
    }

    class TimerObservable : IObservable<long>
    {
        readonly float seconds;

        public TimerObservable(float seconds)
        {
            this.seconds = seconds;
        }

        public IDisposable Subscribe(IObserver<long> observer)
        {
            return TimerEntry.Start(seconds, observer);
        }
    }

    // One running timer; dropped when disposed or when the GameObject it was added to is destroyed.
    class TimerEntry : IDisposable
    {
        static readonly List<TimerEntry> timers = new List<TimerEntry>();

        float left;
        IObserver<long> observer;
        internal GameObject owner;
        internal bool owned;

        static TimerEntry()
        {
            Engine.Tick += Update;
        }

        internal static TimerEntry Start(float seconds, IObserver<long> observer)
        {
            TimerEntry e = new TimerEntry { left = seconds, observer = observer };
            timers.Add(e);
            return e;
        }

        public void Dispose()
        {
            timers.Remove(this);
        }

        static void Update()
        {
            foreach (TimerEntry e in timers.ToArray())
            {
                if (!timers.Contains(e))
                    continue;
                if (e.owned && e.owner == null)
                {
                    timers.Remove(e);
                    continue;
                }
                e.left -= Time.deltaTime;
                if (e.left > 1e-4f)
                    continue;
                // Removed first, so a callback that throws leaves no half-done timer behind.
                timers.Remove(e);
                e.observer.OnNext(0);
                e.observer.OnCompleted();
            }
        }
    }

    class ActionObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;

        public ActionObserver(Action<T> onNext)
        {
            this.onNext = onNext;
        }

        public void OnNext(T value)
        {
            onNext(value);
        }

        public void OnError(Exception error)
        {
            throw error;
        }

        public void OnCompleted()
        {
        }
    }

    class ActionDisposable : IDisposable
    {
        Action action;

        public ActionDisposable(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            Action a = action;
            action = null;
            if (a != null)
                a();
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
        {
            if (gameObjectComponent == null)
            {
                disposable.Dispose();
                return disposable;
            }
            GameObject go = gameObjectComponent.gameObject;
            TimerEntry timer = disposable as TimerEntry;
            if (timer != null)
            {
                // Timers check their owner each frame instead of keeping a handler on it.
                timer.owner = go;
                timer.owned = true;
            }
            else
            {
                go.Destroyed += () => disposable.Dispose();
            }
            return disposable;
        }
    }

    public class ReactiveProperty<T> : IObservable<T>
    {
        T value;
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                this.value = value;
                foreach (IObserver<T> o in observers.ToArray())
                    o.OnNext(value);
            }
        }

        // The current value is sent at once, then every change.
        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            observer.OnNext(value);
            return new ActionDisposable(() => observers.Remove(observer));
        }
    }
}
