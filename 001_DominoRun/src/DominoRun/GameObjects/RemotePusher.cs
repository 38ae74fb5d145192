/*
 * A special object with a pusher arm on the side given by Properties.Direction; the other arm is
 * hidden. When a block or pusher strikes the active arm or body from the facing side and high
 * enough, this pusher switches to Pushed. If the hit came from the correct side, it also tells
 * every other remote pusher of the same group on a different tile to PushBlock. Those pushers move
 * to Pushable and set HasRemotePushed, after which they topple any block touching them in their
 * direction. State changes are mirrored into the arm animators, and the arm colour comes from the
 * group ID.
 */
using UnityEngine;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza;
using System.Linq;
namespace DominoRun.GameObjects
{
    public class RemotePusher : SpecialObject
    {
        public RemotePusher()
        {
        }

        /// <summary>
        /// Parsed from the init string in OnInit; it holds the push direction, initial state and
        /// group ID used throughout the class.
        /// </summary>
        public RemotePusherProperties Properties { get; private set; }

        public override SpecialObjectType Type
        {
            get
            {
                return SpecialObjectType.RemotePusher;
            }
        }

        public override string PlaceSound
        {
            get { return SoundNames.PlaceRemotePusher; }
        }

        /// <summary>
        /// True from an accepted contact in HandleCollision until the next collision exit on this
        /// object.
        /// </summary>
        public bool HasContact { get; private set; }

        /// <summary>
        /// Set once another pusher of the group has triggered this one; from then on,
        /// HandleCollision topples any block it touches.
        /// </summary>
        public bool HasRemotePushed { get; set; }

        private MeshRenderer Main { get; set; }

        private MeshFilter MainFilter { get; set; }

        private MeshRenderer Left { get; set; }

        private MeshRenderer Right { get; set; }
        private Animator _animatorLeft;
        private Animator _animatorRight;

        /// <summary>
        /// The setter acts only on real changes, so the animators are updated once per transition.
        /// </summary>
        public RemotePusherState State
        {
            get { return _state; }
            private set
            {
                if (value != _state)
                {
                    _state = value;
                    OnStateChanged();
                }
            }
        }

        private RemotePusherState _state;

        /// <summary>
        /// Only Normal or Pushed pushers can be triggered, so a Pushable one ignores a second
        /// trigger. The statistic counts only when a block sits on the neighbouring tile in the
        /// push direction, but the state change and flag happen either way.
        /// </summary>
        public void PushBlock()
        {
            Debug.Log(string.Format("RemotePusher {0}.{1} Push {2}", GameFieldTile.Index.X, GameFieldTile.Index.Y,
                    Properties.Direction));
            if (State == RemotePusherState.Normal || State == RemotePusherState.Pushed)
            {
                GameFieldTile target = GameFieldTile.GetNeighbour(Properties.Direction);

                if ((target != null) && target.Blocks.HasBlock)
                {
                    GameField.IncreaseGameStatisticValue(StatisticType.BlocksPushedByPusher);
                }

                State = RemotePusherState.Pushable;
                HasRemotePushed = true;
            }
        }

        protected override void OnInit(string properties)
        {
            base.OnInit(properties);

            Properties = new RemotePusherProperties(properties);
            // The animators haven't been looked up yet, so OnStateChanged does nothing here; each
            // arm's animator gets its first state when it is found below.
            State = Properties.InitialState;
            HasRemotePushed = false;

            // Child names are looked up directly under this transform; a missing child leaves its
            // renderer unset, which InitAppearance checks.
            Transform main = gameObject.transform.FindChild("Body");
            Transform left = gameObject.transform.FindChild("PusherLeft");
            Transform right = gameObject.transform.FindChild("PusherRight");

            if (main != null)
            {
                Main = main.GetComponent<MeshRenderer>();
                MainFilter = main.GetComponent<MeshFilter>();
            }

            if (left != null)
            {
                // Only the arm on the push side is kept and gets an animator state and a relayed
                // collider; the other arm is deactivated and its renderer left null.
                if (Properties.Direction == Direction.Left)
                {
                    Left = left.GetComponentInChildren<MeshRenderer>();
                    _animatorLeft = left.GetComponentInChildren<Animator>();
                    _animatorLeft.SetInteger("State", (int) GetLeftPusherState());
                    var collider = left.GetComponentInChildren<CapsuleCollider>();
                    if (collider != null)
                    {
                        Debug.Log("Add ColliderChild Left");
                        // ColliderChild forwards the arm's collision-enter events, so hits on the
                        // arm go through the same HandleCollision as hits on the body.
                        var child = collider.gameObject.AddComponent<ColliderChild>();
                        child.OnCollision += Child_OnCollision;
                    }
                }
                else
                {
                    Left = null;
                    left.gameObject.SetActive(false);
                }
            }

            if (right != null)
            {
                if (Properties.Direction == Direction.Right)
                {
                    Right = right.GetComponentInChildren<MeshRenderer>();
                    _animatorRight = right.GetComponentInChildren<Animator>();
                    _animatorRight.SetInteger("State", (int) GetRightPusherState());
                    var collider = right.GetComponentInChildren<CapsuleCollider>();
                    if (collider != null)
                    {
                        Debug.Log("Add ColliderChild Right");
                        var child = collider.gameObject.AddComponent<ColliderChild>();
                        child.OnCollision += Child_OnCollision;
                    }
                }
                else
                {
                    Right = null;
                    right.gameObject.SetActive(false);
                }
            }

            InitAppearance();
        }

        private void InitAppearance()
        {
            if (Main != null)
            {
                // The body mesh is replaced with one generated at unit scale.
                MainFilter.mesh = MeshCreator.CreateRemotePusher(new Vector3(1f, 1f, 1f));
                Main.receiveShadows = false;

                var material = Resources.Load("Themes/Theme 1/SpecialObjects/Materials/Mobile/RPusher") as Material;
                Main.sharedMaterial = material;
            }

            Color groupColor = GetGroupColor(Properties.GroupID);

            // Reading .material rather than sharedMaterial gives each arm its own material
            // instance, so colouring one pusher doesn't recolour others.
            if ((Left != null) && (Left.material != null))
            {
                Left.material.color = groupColor;
            }

            if ((Right != null) && (Right.material != null))
            {
                Right.material.color = groupColor;
            }
        }

        /// <summary>
        /// Maps group IDs 0 to 11 to fixed colours; any other ID, including a negative one, gets
        /// the same colour as group 0.
        /// </summary>
        private Color GetGroupColor(int groupID)
        {
            Color returnColor;
            switch (groupID)
            {
                case 0: //green
                    returnColor = new Color(156f/255f, 180f/255f, 158f/255f);
                    break;
                case 1: //yellow
                    returnColor = new Color(1f, 219f/255f, 114f/255f);
                    break;
                case 2: //blue
                    returnColor = new Color(94f/255f, 169f/255f, 1f);
                    break;
                case 3: //purple
                    returnColor = new Color(195/255f, 168f/255f, 1f);
                    break;
                case 4: //red
                    returnColor = new Color(1f, 63f/255f, 53f/255f);
                    break;
                case 5: //lime
                    returnColor = new Color(187f/255f, 1f, 79f/255f);
                    break;
                case 6: //brown
                    returnColor = new Color(153f/255f, 88f/255f, 53f/255f);
                    break;
                case 7: //dark-green
                    returnColor = new Color(38f/255f, 127f/255f, 0f/255f);
                    break;
                case 8: //orange
                    returnColor = new Color(1f, 161f/255f, 38f/255f);
                    break;
                case 9: //gray 
                    returnColor = new Color(96f/255f, 96f/255f, 96f/255f);
                    break;
                case 10: //dark-blue
                    returnColor = new Color(0f/255f, 38f/255f, 1f);
                    break;
                case 11: //pink
                    returnColor = new Color(1f, 48f/255f, 248f/255f);
                    break;
                default:
                    returnColor = new Color(156f/255f, 180f/255f, 158f/255f);
                    break;
            }
            return returnColor;
        }

        private void Child_OnCollision(Collision collision)
        {
            HandleCollision(collision);
        }

        protected void OnStateChanged()
        {
            if (_animatorLeft != null)
            {
                _animatorLeft.SetInteger("State", (int)GetLeftPusherState());
            }

            if (_animatorRight != null)
            {
                _animatorRight.SetInteger("State", (int)GetRightPusherState());
            }
        }

        /// <summary>
        /// The arm on the push side shows State as it is; for the other side, Normal stays Normal
        /// and Pushable swaps with Pushed. For example, with Direction Left and State Pushable,
        /// this returns Pushable, while GetRightPusherState would return Pushed.
        /// </summary>
        private RemotePusherState GetLeftPusherState()
        {
            RemotePusherState state = State;
            if ((state != RemotePusherState.Normal) && (Properties.Direction != Direction.Left))
            {
                state = (state == RemotePusherState.Pushable) ? RemotePusherState.Pushed : RemotePusherState.Pushable;
            }

            return state;
        }

        private RemotePusherState GetRightPusherState()
        {
            RemotePusherState state = State;
            if ((state != RemotePusherState.Normal) && (Properties.Direction != Direction.Right))
            {
                state = (state == RemotePusherState.Pushable) ? RemotePusherState.Pushed : RemotePusherState.Pushable;
            }

            return state;
        }

        private void OnCollisionEnter(Collision collision)
        {
            HandleCollision(collision);
        }

        private void HandleCollision(Collision collision)
        {
            // Once triggered remotely, any Block touching the pusher is toppled in the push
            // direction at once, skipping the direction, height and state checks below.
            if (HasRemotePushed)
            {
                var block = collision.collider.gameObject.GetComponent<Block>();
                if (block != null)
                {
                    Debug.Log("RP remote pushed block");
                    block.ApplyToppleDirect(Properties.Direction);
                    PlaySound(SoundNames.PusherPush);
                    return;
                }
            }

            // These are the hitter's offsets from the block position of this pusher's tile, and
            // they decide below whether the contact counts. With a block height of 1, a hitter
            // centred 0.3 below that position is too low and ignored, while one 0.2 below counts.
            float deltaY = collision.transform.position.y -  this.GameField.GetPositionForBlock(this.GameFieldTile.Index).y;

            float deltaX = collision.transform.position.x - this.GameField.GetPositionForBlock(this.GameFieldTile.Index).x;

            // must be a block or pusher coming from the correct direction
            if ((Properties.Direction == Direction.Left && deltaX > 0) || (Properties.Direction == Direction.Right && deltaX < 0)) 
            {
                // For example, a Left pusher hit by an object 0.3 units to the right of its tile
                // position (deltaX 0.3) stops here without changing state.
                Debug.LogWarning("RemotePuser wrong direction");
                return;
            }
            // contact must not be too low on the block
            if (deltaY <= -0.25f*Singleton<GameConfig>.Instance.BlockDimensions.y)
            {
                // not significant enough
                return;
            }

            // Already-Pushed pushers ignore contacts; PushBlock can move them back to Pushable,
            // which re-opens this path.
            if (State == RemotePusherState.Pushed)
            {
                return;
            }

            Debug.Log(string.Format("RemotePusher contact {0}.{1} Push {2}", GameFieldTile.Index.X, GameFieldTile.Index.Y,
                    Properties.Direction));
            HasContact = true;



            // For Left, the hitter must be left of this object's transform, and for Right, to its
            // right. Any other direction leaves both values at 0, so there is no sound or group
            // signal, yet the state still becomes Pushed below.
            float leftX = 0;
            float rightX = 0;
            if (Properties.Direction == Direction.Left)
            {
                leftX = collision.transform.position.x;
                rightX = gameObject.transform.position.x;
            }
            if (Properties.Direction == Direction.Right)
            {
                rightX = collision.transform.position.x;
                leftX = gameObject.transform.position.x;

            }

            // only push if blocks comes from the correct direction
            if (leftX < rightX)
            {
                PlaySound(SoundNames.PusherPush);
                InformOtherRemotePusher();
            }

            State = RemotePusherState.Pushed;
        }


        private void OnCollisionExit(Collision collision)
        {
            // Any collider leaving this object clears contact, even if another one is still
            // touching.
            HasContact = false;
        }

        void InformOtherRemotePusher()
        {
            // Group members are matched by GroupID and told apart by tile index, which excludes
            // this pusher; PushBlock itself skips members that are already Pushable.
            var otherRemotePushers = GameField.SpecialObjects.Items.Where(so => (so is RemotePusher)
                                                                            && ((RemotePusher)so).Properties.GroupID ==
                                                                            Properties.GroupID && (so.GameFieldTile.Index.X !=
                                                                                GameFieldTile.Index.X
                                                                                || so.GameFieldTile.Index.Y != GameFieldTile.Index.Y));
            if (otherRemotePushers != null)
            {
                foreach (var so in otherRemotePushers)
                {
                    ((RemotePusher)so).PushBlock();
                }
            }
        }

    }
}
