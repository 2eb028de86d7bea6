/*
 * Lays out sections top to bottom: drawPage restarts at the top margin on every call and moves
 * down by the height each section reports, so sections draw in the order they were added.
 */
using System.Collections.Generic;
using System.Drawing;

namespace com.ZenleTo.ESLScore
{
    abstract class GraphicsSection
    {
        /// <summary>
        /// Draws at the given position and returns the vertical space used.
        /// </summary>
        public abstract float drawSection(Graphics graphics, float currentX, float currentY);
    }

    class GraphicsPage
    {
        private List<GraphicsSection> sectionList;
        private float currentY;
        private float topMargin;


        public void drawPage(Graphics graphics, float currentX)
        {
            currentY = topMargin;
            foreach (var section in sectionList)
            {
                currentY = currentY + section.drawSection(graphics, currentX, currentY);
            }
        }

        public GraphicsPage(float topMargin)
        {
            sectionList = new List<GraphicsSection>();
            this.topMargin = topMargin;
        }

        public void addSection(GraphicsSection section)
        {
            sectionList.Add(section);
        }
    }
}
