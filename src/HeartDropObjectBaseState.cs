/// <summary>
/// Shared base for heart drop states. Enter and Exit keep _IsCurrentActiveState in step so
/// subclasses can ignore late callbacks. InitializeState caches the Rigidbody, and
/// RemoveAsPointOfInterest drops this object from the current level's points of interest.
/// </summary>
public class HeartDropObjectBaseState : BaseState
    {
        protected UnityEngine.Rigidbody _RigidBody;
        protected bool _IsCurrentActiveState;

        public override void Enter()
        {
            _IsCurrentActiveState = true;
            base.Enter();
        }

        public override void Exit()
        {
            _IsCurrentActiveState = false;
            base.Exit();
        }

        public override void InitializeState()
        {
            _RigidBody = GetComponent<UnityEngine.Rigidbody>();
            base.InitializeState();
        }

        protected void RemoveAsPointOfInterest()
        {
            SingletonBase<LevelManager>.Instance.CurrentLevel.PointsOfInterest.Remove(gameObject);
        }
    }
