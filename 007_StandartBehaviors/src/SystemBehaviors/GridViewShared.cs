using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui;
using Moon.Framework.Objects.Models.Events;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// Options and state of a grid view: rows of CellHeight from a data source, scrolled by
    /// position, with a marked row and a click event.
    /// </summary>
    [GenerateBooster]
    public class GridViewShared : BehaviorOptions
    {
        private GuiArea _area;
        private IGridDataSource _dataSource;
        private float _position;

        public GridViewType GridType { get; set; }

        public VkLeaderboardType LeaderboardType { get; set; }

        public float CellHeight { get; set; } = 100;

        /// <summary>
        /// Raised with the row's index when a row is tapped.
        /// </summary>
        public Event CellClicked { get; set; }

        public SpriteImageComponent DefaultImage { get; private set; }

        public int MarkedCell { get; private set; } = -1;

        public int ClickedCell { get; private set; } = -1;

        public void SetDefaultImage(SpriteImageComponent image)
        {
            DefaultImage = image;
        }

        public void SetDataSource(GuiArea area, IGridDataSource dataSource)
        {
            _area = area;
            _dataSource = dataSource;
            _position = 0;
        }

        public float GetPosition()
        {
            return _position;
        }

        public void SetPosition(float position)
        {
            _position = position;
        }

        public void ClickCell(Vector point)
        {
            ClickedCell = CellAt(point);
            if (ClickedCell >= 0)
                CellClicked?.Rise(_area, new System.Collections.Generic.Dictionary<string, object> { ["Index"] = ClickedCell });
        }

        public void MarkCell(Vector point)
        {
            MarkedCell = CellAt(point);
        }

        public void ClearMarkCell()
        {
            MarkedCell = -1;
        }

        /// <summary>
        /// Nothing is downloaded: the rows show the default image.
        /// </summary>
        public void UpdateLoading()
        {
        }

        public void UpdateAnimation(float time)
        {
        }

        /// <summary>
        /// Keeps the position within the rows; true when it had to be clamped, which stops the
        /// scrolling.
        /// </summary>
        public bool Update(float time)
        {
            var max = MaxPosition();
            var clamped = MathF.Clamp(_position, 0, max);
            var changed = clamped != _position;
            _position = clamped;
            return changed;
        }

        private float MaxPosition()
        {
            var count = _dataSource?.GetCount() ?? 0;
            return MathF.Max(0, count * CellHeight - (_area?.Height ?? 0));
        }

        private int CellAt(Vector point)
        {
            var count = _dataSource?.GetCount() ?? 0;
            var index = (int)MathF.Floor((point.y + _position) / CellHeight);
            return index >= 0 && index < count ? index : -1;
        }
    }
}
