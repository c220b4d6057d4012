using UnityEngine;
using System.Collections.Generic;
using ACCESS.FSM;

namespace ACCESS.Action
{
    /// <summary>
    /// This is the class you need to derive from if you want to add a action
    /// </summary>
    public abstract class AccessActionBase : MonoBehaviour
    {
        /// <summary>
        /// This Id is mapped to the AccessEventHandler and identifyes every action
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private int _id;
        /// <summary>
        /// The ID property
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        /// <summary>
        /// This is needed to deceide if the inspector UI should show the chooser or deserialized data
        /// </summary>
        [HideInInspector]
        public bool isOpenedInEditor = false;

        /// <summary>
        /// This flag is set to yes as soon as on finished triggering all actions are done.
        /// </summary>
        [HideInInspector]
        public bool inAction = false;

        /// <summary>
        /// Finite states script that execute this event. If empty - it will never executed.
        /// </summary>
        public FSMStates[] fsmStates;

        /// <summary>
        /// If > 0 then just waiting that amount time before execute action
        /// </summary>
        public float waitBeforeAction;

        [HideInInspector]
        [SerializeField]
        protected AccessEventHandler handler;

        [HideInInspector]
        [SerializeField]
        private MeshRenderer _meshRendererFast;
        [HideInInspector]
        [SerializeField]
        private SkinnedMeshRenderer _skinnedMeshRendererFast;
        [HideInInspector]
        [SerializeField]
        private AudioSource _audioFast;

        /// <summary>
        /// This method is implemented at every action instance. Will implement logic for what the action is doing
        /// </summary>
        /// <param name="data">data</param>
        public abstract void DoAction(params object[] data);

        /// <summary>
        /// This method is called to initialize the instance. All settings already stored in Serialize/Deserialize from AccessEventHandler
        /// </summary>
        /// <param name="handler"></param>
        public virtual void InitInEditor(AccessEventHandler handler)
        {
        }

        /// <summary>
        /// This method returns an explanation what the action will do
        /// </summary>
        /// <returns></returns>
        public virtual string DrawDescription()
        {
            return string.Empty;
        }

        /// <summary>
        /// Verify if the action is in the handler's action list if not - add it.
        /// </summary>
        public void FixConnection()
        {
            // The action only attaches itself when the handler sits on the same GameObject, so a
            // handler on another object never lists it.
            if (handler != null && handler.gameObject == gameObject)
            {
                if (handler.actions == null)
                {
                    handler.actions = new List<AccessActionBase>();
                }
                // The Contains check keeps repeated Awake calls from adding duplicates.
                if (!handler.actions.Contains(this))
                {
                    handler.actions.Add(this);
                }
            }
        }

        /// <summary>
        /// This method is called to initialize the instance. All settings already stored in Serialize/Deserialize from AccessEventHandler, but no any actions available yet
        /// </summary>
        /// <param name="handler"></param>
        public virtual void InitInRuntime(AccessEventHandler handler)
        {
            // The handler has to be set before the components are cached, because each getter
            // returns null while the handler is null.
            this.handler = handler;
            // The cached references are cleared first so that renderers from an earlier setup are
            // fetched again.
            Clear();
            CachComponents();
        }

        private void Clear()
        {
            _audioFast = null;
            _meshRendererFast = null;
            _skinnedMeshRendererFast = null;
        }

        protected void CachComponents()
        {
            AudioGetFast();
            MeshRendererGetFast();
            SkinnedMeshRendererGetFast();
        }

        protected void Awake()
        {
            // Deserialize runs first so the handler it may restore can be checked and connected
            // here.
            Deserialize();
            if (handler == null)
            {
                Debug.LogWarning(string.Format("Action : {0} without Handler in object : {1}", this, gameObject), gameObject);
            }
            FixConnection();
            AAwake();
        }

        /// <summary>
        /// Derived classes override this rather than Awake, which would hide the base setup.
        /// </summary>
        protected virtual void AAwake()
        {
        }

        public AccessEventHandler GetHandler()
        {
            return handler;
        }

        /// <summary>
        /// Implementation for serialization
        /// </summary>
        public virtual void Serialize()
        {
        }

        /// <summary>
        /// Implementation for deserialization
        /// </summary>
        public virtual void Deserialize()
        {
        }

        public MeshRenderer MeshRendererGetFast()
        {
            if (_meshRendererFast == null)
            {
                // When the handler is missing the getter returns null without caching, so a later
                // call after setup still looks the component up.
                if (handler == null || gameObject == null)
                {
                    return null;
                }
                _meshRendererFast = gameObject.GetComponent<MeshRenderer>();
            }
            return _meshRendererFast;
        }

        public Renderer SkinnedMeshRendererGetFast()
        {
            if (_skinnedMeshRendererFast == null)
            {
                if (handler == null || gameObject == null)
                {
                    return null;
                }
                _skinnedMeshRendererFast = gameObject.GetComponent<SkinnedMeshRenderer>();
            }
            return _skinnedMeshRendererFast;
        }

        public AudioSource AudioGetFast()
        {
            if (_audioFast == null)
            {
                if (handler == null || gameObject == null)
                {
                    return null;
                }
                // Unlike the renderer getters, this uses the audio shortcut property rather than
                // GetComponent.
                _audioFast = gameObject.audio;
            }
            return _audioFast;
        }
    }
}
