/*
 * Estimates pointer velocity from scene-space motion. UpdateMotion adds position deltas from DOWN,
 * MOVE and UP events into the pending sample. Update stamps and enqueues that sample, keeps at
 * most 50 samples and only those within 0.1 time units of the newest, averages them, then starts a
 * fresh sample. Motion is ignored until the first Update creates a sample.
 */
using System;
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
  public class VelocityRecognizer
  {
    private readonly Queue<VelocityInfo> _velociyQueue = new Queue<VelocityInfo>();
    private const float VelociyQueueLimit = 50;
    private const float VelociyTimeLimit = 0.1f;
    private float _time;
    private VelocityInfo _actuInfo;
    private Vector _velocity;
    private Vector? _motionPrev;

    public Vector GetVelocity()
    {
      return _velocity;
    }

    public void UpdateMotion(MotionArgs e)
    {
      // No pending sample exists before the first Update call, so earlier events are dropped.
      if (_actuInfo == null)
        return;

      if (e.MotionInfo.Type == MotionType.DOWN)
      {
        _motionPrev = e.MotionInfo.PositionScene;
        return;
      }

      if (e.MotionInfo.Type == MotionType.MOVE)
      {
        // A MOVE without a preceding DOWN has no reference point and adds nothing.
        if (_motionPrev.HasValue)
        {
          var vol = e.MotionInfo.PositionScene - _motionPrev.Value;
          _actuInfo.Offset += vol;
          _motionPrev = e.MotionInfo.PositionScene;
        }

        return;
      }

      if (e.MotionInfo.Type == MotionType.UP)
      {
        if (_motionPrev.HasValue)
        {
          var vol = e.MotionInfo.PositionScene - _motionPrev.Value;
          _actuInfo.Offset += vol;
        }

        _motionPrev = null;
        return;
      }
    }

    public void Update(float time)
    {
      if (_actuInfo != null)
      {
        _time += time;
        _actuInfo.Time = _time;
        _actuInfo.TimeDelta = time;
        if (_actuInfo != null) _velociyQueue.Enqueue(_actuInfo);
        while (_velociyQueue.Count > VelociyQueueLimit)
        {
          _velociyQueue.Dequeue();
        }

        // Peek cannot fail here because a sample was just enqueued.
        var firstItem = _velociyQueue.Peek();
        var delta = _actuInfo.Time - firstItem.Time;
        // Ends once the newest sample, whose delta is zero, reaches the front.
        while (delta > VelociyTimeLimit)
        {
          _velociyQueue.Dequeue();
          firstItem = _velociyQueue.Peek();
          delta = _actuInfo.Time - firstItem.Time;
        }
      }
      var velocity = Vector.Empty;
      int count = 0;
      foreach (VelocityInfo velocityInfo in _velociyQueue)
      {
        // Per-frame velocity, for example an offset of (2,0) over 0.02 gives (100,0).
        velocity += velocityInfo.Offset / velocityInfo.TimeDelta;
        count++;
      }

      if (count > 0)
      {
        // An unweighted mean of per-frame velocities, not total offset over total time.
        _velocity = velocity / count;
      }
      else
      {
        _velocity = Vector.Empty;
      }

      _actuInfo = new VelocityInfo();
    }
  }
}
