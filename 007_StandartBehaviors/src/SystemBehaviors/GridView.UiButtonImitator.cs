/*
 * Exposes a position, render bounds, a colour and a pressed state through the UI button
 * interfaces, so it can be drawn like a button without being a real control. InvalidateTransform
 * builds a Y-flipped, translated and scaled transform. It also works out the pressed and marked
 * state by hit-testing the given points against the render bounds, shrunk by 5 units on each side.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;

namespace StandartBehaviors.SystemBehaviors
{
    public class UIButtonImitator : IUIButton, IUIControlDrawInfo
    {
        public Bounds RenderBounds = new Bounds();

        private Matrix _transform;

        public bool Marked;
        public float Scale = 1;

        private Matrix _translate;

        public SpriteImageComponent Icon { get; set; }

        public bool AllowClick => true;

        public bool IsDowned { get; set; }

        public string Text { get; set; }

        public Bounds Bounds()
        {
            return this.RenderBounds;
        }


        public Color GetFullColor()
        {
            return Color.White;
        }

        public Matrix GetFullTransform()
        {
            return this._transform;
        }

        private void UpdateMarkedStyle(Vector? position)
        {
            if (!position.HasValue) return;

            var bounds = new Bounds();

            // Both transformed corners are fed into a fresh Bounds, so Min and Max come out in
            // order even after the Y flip.
            var p2 = this.RenderBounds.Max*this._transform;
            var p1 = this.RenderBounds.Min*this._transform;

            bounds.Test(p2);
            bounds.Test(p1);

            // Shrinking by 5 on each side keeps a touch on the very edge from counting as inside.
            bounds.Min += new Vector(5, 5, 0);
            bounds.Max -= new Vector(5, 5, 0);

            this.IsDowned |= bounds.ContainsXY(position.Value);
        }

        private void UpdateMarked(Vector? position)
        {
            if (!position.HasValue)
            {
                this.Marked = false;
                return;
            }

            var bounds = new Bounds();

            var p2 = this.RenderBounds.Max*this._transform;
            var p1 = this.RenderBounds.Min*this._transform;

            bounds.Test(p2);
            bounds.Test(p1);

            bounds.Min += new Vector(5, 5, 0);
            bounds.Max -= new Vector(5, 5, 0);

            this.Marked = bounds.ContainsXY(position.Value);
            this.IsDowned |= this.Marked;
        }

        public void InvalidateTransform(Vector position, Vector? markedPosition, Vector? clickPosition)
        {
            // Hit tests run on the unscaled transform, and Scale is applied only afterwards, so
            // Scale never changes the hit area.
            this._transform = Matrix.CreateScaling(1, -1, 1)*Matrix.CreateTranslate(position);
            // IsDowned restarts from OverrideDowned each call and is then ORed with both hit
            // tests; clickPosition also sets Marked, while markedPosition only affects IsDowned.
            this.IsDowned = this.OverrideDowned;
            this.UpdateMarked(clickPosition);
            this.UpdateMarkedStyle(markedPosition);

            this._transform = Matrix.CreateScaling(this.Scale, this.Scale, 1)*this._transform;
        }


        #region IUIButton Stubs

        public bool AdditiveBlend => false;

        public bool IsHighLighted => false;

        public bool OverrideDowned { get; set; }

        #endregion
    }
}
