using System;
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;
using TaliseApiCommands ;

namespace Telritix.Views
{
    /// <summary>
    /// This class stays behind TxACLR main view class, provide a ZedGraph control, 
    ///     also should provide two numericUpDown variable to read Marker markervalue
    /// </summary>
    public class GraphMarker
    {

        private int YAxisMk1 { get; set; }
        private int YAxisMk2 { get; set; }

        private NumericUpDown NudMk1 { get; set; }
        private NumericUpDown NudMk2 { get; set; }
        private ZedGraphControl ZedGraph { get; set; }

        private GraphPane GraphPane { get; set; }

        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;


        /// <summary>
        /// Add logic to read Numeric controls which changes the evelvel of the graph as we want.
        /// </summary>
        /// <param name="zedgraph"> ZedGraph control needed to be controlled </param>
        /// <param name="nudMk1"> This will change the Marker value of Em1 value mainly location </param>
        /// <param name="nudMk2"> This will change the Marker value of Em2 value mainly location </param>
        public GraphMarker(ZedGraph.ZedGraphControl zedgraph, NumericUpDown nudMk1, NumericUpDown nudMk2)
        {
            //First keep other variable in this class ready to use.
            NudMk1 = nudMk1;
            NudMk2 = nudMk2;
            this.ZedGraph = zedgraph;
            GraphPane = zedgraph.GraphPane;

            //2.1    To setup Marker m1
            YAxisMk1 = GraphPane.AddYAxis("");
            GraphPane.YAxisList[YAxisMk1].Color = Color.Red;    //2.3    To setup boundary
            GraphPane.YAxisList[YAxisMk1].Scale.IsVisible =
                false;      //2.2    To make the marker as a line.
            GraphPane.YAxisList[YAxisMk1].MajorTic.IsAllTics = false;
            GraphPane.YAxisList[YAxisMk1].MinorTic.IsAllTics = false;
            GraphPane.YAxisList[YAxisMk1].Title.Text = "";
            // Marker 1 starts one unit right of the X minimum. This is rounded to an int, so a
            // minimum of 2.6 gives 4.
            GraphPane.YAxisList[YAxisMk1].Cross =
                Convert.ToInt32(GraphPane.XAxis.Scale.Min + 1); //2.4    To insert the value to specify the cross point
            GraphPane.YAxisList[YAxisMk1].Title.FontSpec.FontColor = Color.Blue;
            GraphPane.YAxisList[YAxisMk1].Title.FontSpec.Size = 1;
            GraphPane.YAxisList[YAxisMk1].Title.FontSpec.StringAlignment = StringAlignment.Far;
            GraphPane.YAxisList[YAxisMk1].Title.IsTitleAtCross =
                false; // The label is at Y-position corresponding to the cross point of the other axis  


            //3.    To insert Marker which is to set aDAC with Second Axis. Because m2 value is suppossed to be bigger.
            YAxisMk2 = GraphPane.AddYAxis("");
            GraphPane.YAxisList[YAxisMk2].Color = Color.Orange;
            GraphPane.YAxisList[YAxisMk2].Scale.IsVisible = false;
            GraphPane.YAxisList[YAxisMk2].MajorTic.IsAllTics = false;
            GraphPane.YAxisList[YAxisMk2].MinorTic.IsAllTics = false;
            GraphPane.YAxisList[YAxisMk2].Title.Text = "";
            // Marker 2 starts on the X maximum. Because the visibility check in the invalidation
            // handler is strict, the line stays hidden until its box moves inward.
            GraphPane.YAxisList[YAxisMk2].Cross = GraphPane.XAxis.Scale.Max;
            GraphPane.YAxisList[YAxisMk2].Title.FontSpec.FontColor = Color.Blue;
            GraphPane.YAxisList[YAxisMk2].Title.FontSpec.Size = 1;
            GraphPane.YAxisList[YAxisMk2].Title.FontSpec.StringAlignment = StringAlignment.Far;
            GraphPane.YAxisList[YAxisMk2].Title.IsTitleAtCross = false;


            //4. To link numericUpDown to the maker to draw red and orange lines.
            nudMk1.ValueChanged += nudMk1_ValueChanged;
            nudMk2.ValueChanged += nudMk2_ValueChanged;


            //修改最大值最小值  to update nud1 and nud2
            nudMk2.Maximum = Convert.ToInt32(GraphPane.XAxis.Scale.Max);
            nudMk2.Minimum = Convert.ToInt32(GraphPane.XAxis.Scale.Min);
            // Marker 2 is set first. When marker 1's value changes afterwards, marker 2 already
            // holds the maximum, so marker 1 does not turn red.
            nudMk2.Value = Convert.ToInt32(GraphPane.XAxis.Scale.Max);
            nudMk1.Maximum = Convert.ToInt32(GraphPane.XAxis.Scale.Max);
            nudMk1.Minimum = Convert.ToInt32(GraphPane.XAxis.Scale.Min);
            nudMk1.Value = Convert.ToInt32(GraphPane.XAxis.Scale.Min);


            //以下这一行判断什么时候画控件，可以调用任一个函数，（亲测）
            //当发生Paint时会调用（此时query函数也会被调用一次）
            ZedGraph.Invalidated += zedgraph_Invalidated;
        }

        //画两条线
        private void zedgraph_Invalidated(object sender, InvalidateEventArgs e)
        {
            double lnud1 = GetnudValue(NudMk1);
            double lnud2 = GetnudValue(NudMk2);

            // Both marker lines are drawn only while marker 1 stays strictly left of marker 2.
            // Equal or swapped values hide both lines.
            if (lnud1 < lnud2)
            {
                // The bounds are strict, so a marker exactly on the axis minimum or maximum is
                // hidden. With the initial values (min and max), neither line shows until a box
                // moves inward.
                if (lnud1 > GraphPane.XAxis.Scale.Min && lnud1 < GraphPane.XAxis.Scale.Max)
                {
                    GraphPane.YAxisList[YAxisMk1].IsVisible = true;
                    GraphPane.YAxisList[YAxisMk1].Cross = GetnudValue(NudMk1);
                }
                else
                {
                    GraphPane.YAxisList[YAxisMk1].IsVisible = false;
                }

                if (lnud2 > GraphPane.XAxis.Scale.Min && lnud2 < GraphPane.XAxis.Scale.Max)
                {
                    GraphPane.YAxisList[YAxisMk2].IsVisible = true;
                    GraphPane.YAxisList[YAxisMk2].Cross = GetnudValue(NudMk2);
                }
                else
                {
                    GraphPane.YAxisList[YAxisMk2].IsVisible = false;
                }
            }
            else
            {
                GraphPane.YAxisList[YAxisMk2].IsVisible = false;
                GraphPane.YAxisList[YAxisMk1].IsVisible = false;
            }
        }

        //小于1时给小阿拉伯数字0.001
        public double GetnudValue(NumericUpDown nudObj)
        {
            double lnud = Convert.ToDouble(nudObj.Value);
            // Values below 1 are drawn at 0.001, so 0 and 0.5 become 0.001. The number box itself
            // keeps its own value.
            if (lnud < 1) lnud = 0.001;
            return lnud;
        }

        //如果nudMk1小于nudMk2就设置为白色并重绘,否则为OrangeRed
        private void nudMk1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                decimal value = ((NumericUpDown)sender).Value;
                // Only the box being edited is recoloured. If the other box is red from an earlier
                // conflict, it stays red even after this change makes the pair valid.
                if (value < NudMk2.Value)
                {
                    NudMk1.BackColor = Color.White;
                    // A repaint is requested only for a valid value. When the value is invalid,
                    // the lines keep their old state until the next invalidation.
                    ZedGraph.Invalidate();
                }
                else NudMk1.BackColor = Color.OrangeRed;
            }
            catch (Exception exception)
            {
                apiCalls.API_LogGUIException(exception);
            }
        }

        //如果nudMk2大于nudMk1就设置为白色并重绘，否则为OrangeRed
        private void nudMk2_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                decimal value = ((NumericUpDown)sender).Value;
                if (value > NudMk1.Value)
                {
                    NudMk2.BackColor = Color.White;
                    ZedGraph.Invalidate();
                }
                else NudMk2.BackColor = Color.OrangeRed;
            }
            catch (Exception exception)
            {
                apiCalls.API_LogGUIException(exception);
            }
        }
        

    }
}
