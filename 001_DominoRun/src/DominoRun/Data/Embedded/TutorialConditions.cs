/*
 * Property sets for tutorial conditions: block dragged, block moved, block selected, block state,
 * block toppled and time passed. Each class derives from BaseProperties, passes its text
 * constructor to the base and declares typed virtual properties. Cells are Index values with flat
 * X and Y accessors marked PropertiesIgnore, which rebuild the Index while keeping the other
 * coordinate. No class has logic beyond these accessors.
 */
using Taldaza;

namespace DominoRun.Data.Embedded
{
    /// <summary>
    /// Source and target cells of a drag. The members match BlockMovedConditionProperties, so only
    /// the type separates the two.
    /// </summary>
    public class BlockDraggedConditionProperties : BaseProperties
    {
        #region Constructors
        
        public BlockDraggedConditionProperties()
        {
        }
        
        public BlockDraggedConditionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors

        #region Properties

        public virtual Index SourceIndex { get; set; }
        
        public virtual Index TargetIndex { get; set;}

        /// <summary>
        /// Example: with SourceIndex (2,3), setting SourceIndexY to 4 replaces it with Index(2,4);
        /// TargetIndex is not touched.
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
        /// These work the same way for TargetIndex, keeping its other coordinate and leaving
        /// SourceIndex alone.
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
    /// Holds the same two cells as the dragged condition, kept as a separate type.
    /// </summary>
    public class BlockMovedConditionProperties : BaseProperties
    {
        #region Constructors
        
        public BlockMovedConditionProperties()
        {
        }
        
        public BlockMovedConditionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors

        #region Properties
        
        public virtual Index SourceIndex { get; set; }
        
        public virtual Index TargetIndex { get; set;}

        /// <summary>
        /// These follow the same pattern as the dragged condition: each setter replaces only its
        /// own Index.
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
    /// A cell Index and a boolean TargetSelectionState.
    /// </summary>
    public class BlockSelectedConditionProperties : BaseProperties
    {
        #region Constructors
        
        public BlockSelectedConditionProperties()
        {
        }
        
        public BlockSelectedConditionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual bool TargetSelectionState { get; set; }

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
    /// A cell Index and a BlockState value, TargetState.
    /// </summary>
    public class BlockStateConditionProperties : BaseProperties
    {
        #region Constructors
        
        public BlockStateConditionProperties()
        {
        }
        
        public BlockStateConditionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual Index Index { get; set; }
        
        public virtual BlockState TargetState { get; set; }
        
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
    /// A cell Index and a TargetDirection.
    /// </summary>
    public class BlockToppledConditionProperties : BaseProperties
    {
        #region Constructors
        
        public BlockToppledConditionProperties()
        {
        }
        
        public BlockToppledConditionProperties(string text) : base(text)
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

    
    /// <summary>
    /// The only condition with no cell: a single float TargetTime, with no unit fixed in this
    /// class.
    /// </summary>
    public class TimePassedConditionProperties : BaseProperties
    {
        #region Constructors
        
        public TimePassedConditionProperties()
        {
        }
        
        public TimePassedConditionProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        public virtual float TargetTime { get; set; }
        
        #endregion Properties
    }
}
