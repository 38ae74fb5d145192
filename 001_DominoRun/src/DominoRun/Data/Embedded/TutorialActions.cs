/*
 * Property sets for tutorial actions, one class per kind: highlight; drag, selection and topple
 * restrictions; hints; and solution moves, move-highlight removal and topples. Each class derives
 * from BaseProperties, passes its text constructor to the base and declares typed virtual
 * properties. Grid cells are held as Index values. Each Index also has integer X and Y properties
 * marked PropertiesIgnore; these read the Index and, on set, replace it with a new Index that
 * keeps the other coordinate, so no coordinate is stored twice. The classes have no logic beyond
 * these accessors.
 */
using Taldaza;

namespace DominoRun.Data.Embedded
{
    /// <summary>
    /// Holds a cell Index and an IsHighlighted flag.
    /// </summary>
    public class HighlightActionProperties : BaseProperties
    {
        #region Constructors
        
        public HighlightActionProperties()
        {
        }
        
        public HighlightActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual bool IsHighlighted { get; set; }
        
        /// <summary>
        /// Example: with Index (1,2), setting IndexX to 5 gives Index(5,2), and then setting IndexY
        /// to 7 gives Index(5,7). Each step reads the current Index to keep the coordinate it
        /// doesn't change.
        /// </summary>
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
        
        #endregion Properties
    }

    /// <summary>
    /// A drag restriction: a cell Index and a RestrictionSelection. It has the same members as
    /// RestrictSelectionActionProperties and differs only by type.
    /// </summary>
    public class RestrictDragActionProperties : BaseProperties
    {
        #region Constructors

        public RestrictDragActionProperties()
        {
        }
        
        public RestrictDragActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }

        public virtual RestrictionSelection RestrictionSelection { get; set; }

        /// <summary>
        /// These have the same read-and-rebuild behaviour as the highlight accessors; only Index is
        /// changed, never RestrictionSelection.
        /// </summary>
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
                
        #endregion Properties
    }

    
    /// <summary>
    /// A selection restriction with the same members as the drag restriction; only the type tells
    /// the two apart.
    /// </summary>
    public class RestrictSelectionActionProperties : BaseProperties
    {
        #region Constructors
        
        public RestrictSelectionActionProperties()
        {
        }
        
        public RestrictSelectionActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual RestrictionSelection RestrictionSelection { get; set; }
        
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
        
        #endregion Properties
    }

    
    /// <summary>
    /// A topple restriction: it adds a TargetDirection to the cell Index and RestrictionSelection.
    /// </summary>
    public class RestrictToppleActionProperties : BaseProperties
    {
        #region Constructors
        
        public RestrictToppleActionProperties()
        {
        }
        
        public RestrictToppleActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual RestrictionSelection RestrictionSelection { get; set; }
        
        public virtual Direction TargetDirection { get; set; }
        
        /// <summary>
        /// Changing a coordinate rebuilds only Index; TargetDirection and RestrictionSelection keep
        /// their values.
        /// </summary>
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
        
        #endregion Properties
    }

    /// <summary>
    /// A hint action that carries only a Text string and no grid position.
    /// </summary>
    public class ShowHintActionProperties : BaseProperties
    {
        #region Constructors
        
        public ShowHintActionProperties()
        {
        }
        
        public ShowHintActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors

        #region Properties
        
        public virtual string Text { get; set; }
        
        #endregion Properties
    }

    
    /// <summary>
    /// A solution move: an IsFirstMove flag and two cells, SourceIndex and TargetIndex.
    /// </summary>
    public class SolutionMoveActionProperties : BaseProperties
    {
        #region Constructors
        
        public SolutionMoveActionProperties()
        {
        }
        
        public SolutionMoveActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties

        public virtual bool IsFirstMove { get; set; }

        public virtual Index SourceIndex { get; set; }

        public virtual Index TargetIndex { get; set; }

        /// <summary>
        /// There are four flat accessors, two per cell. Writing SourceIndexX rebuilds only
        /// SourceIndex and leaves TargetIndex as it was.
        /// </summary>
        [PropertiesIgnore]
        public int SourceIndexX
        {
            get
            {
                return SourceIndex.X;
            }
            set
            {
                SourceIndex = new Index(value, SourceIndex.Y);
            }
        }
        
        [PropertiesIgnore]
        public int SourceIndexY
        {
            get
            {
                return SourceIndex.Y;
            }
            set
            {
                SourceIndex = new Index(SourceIndex.X, value);
            }
        }
        
        /// <summary>
        /// These mirror the source accessors but read and replace TargetIndex.
        /// </summary>
        [PropertiesIgnore]
        public int TargetIndexX
        {
            get
            {
                return TargetIndex.X;
            }
            set
            {
                TargetIndex = new Index(value, TargetIndex.Y);
            }
        }
        
        [PropertiesIgnore]
        public int TargetIndexY
        {
            get
            {
                return TargetIndex.Y;
            }
            set
            {
                TargetIndex = new Index(TargetIndex.X, value);
            }
        }
        
        #endregion Properties
    }

    
    /// <summary>
    /// Removing a move highlight needs only the cell Index.
    /// </summary>
    public class SolutionRemoveMoveHighlightActionProperties : BaseProperties
    {
        #region Constructors
        
        public SolutionRemoveMoveHighlightActionProperties()
        {
        }
        
        public SolutionRemoveMoveHighlightActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
        
        #endregion Properties
    }

    
    /// <summary>
    /// A solution topple: a cell Index and a TargetDirection.
    /// </summary>
    public class SolutionToppleActionProperties : BaseProperties
    {
        #region Constructors
        
        public SolutionToppleActionProperties()
        {
        }
        
        public SolutionToppleActionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual Direction TargetDirection { get; set; }
        
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
        
        #endregion Properties
    }
}
