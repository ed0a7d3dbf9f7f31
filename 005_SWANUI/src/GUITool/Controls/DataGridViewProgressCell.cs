using SWAN.Infrastructure.ProcessManagement;
using System.Windows.Forms;

namespace SWAN.UI.GUITool.Controls;

/// <summary>
/// A cell that has the job of drawing a progress-bar.
/// </summary>
/// <remarks>
/// For performance reasons, everything is drawn in the Paint function and no variables are being set outside of it.
/// (Setting variables would trigger a re-draw.)
/// </remarks>
internal class DataGridViewProgressCell : DataGridViewTextBoxCell
{
    /// <summary>
    /// A fresh cell starts as zero of an unknown total with no error, so it paints as "Not
    /// Started".
    /// </summary>
    public DataGridViewProgressCell()
    {
        ValueType = typeof(Infrastructure.ProcessManagement.ProcessProgress);
        Value = new ProcessProgress(0, null,false);
    }

    protected override void Paint(
        System.Drawing.Graphics graphics,
        System.Drawing.Rectangle clipBounds,
        System.Drawing.Rectangle cellBounds,
        int rowIndex,
        DataGridViewElementStates cellState,
        object? value,
        object? formattedValue,
        string? errorText,
        DataGridViewCellStyle cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
    {
        // If no value is selected
        if (value == null)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value,
                formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }
        
        // This animation enables us to identify when the job is done
        ProcessProgress progress = (ProcessProgress)value;
        // A null total means the total is unknown; completed is then left unclamped and shown
        // against "?".
        int? total = progress.Total;
        int completed = total == null ? progress.Completed : Math.Min(progress.Completed, total.Value);
        string progressText = total == null ? "?" : total.ToString();
        // With an unknown total, progress is scaled against 50, so 25 completed fills half the bar
        // and more than 50 overflows the cell. A known total of zero has nothing left to do, so its
        // bar is full, as its caption reads "Complete".
        float progressAmount = total == 0 ? 1 : (float)completed / (float)(total ?? 50);

        // Draws the cell
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue,
            errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
        System.Drawing.Color progressBackgroundColor = progress.HasErrored ? System.Drawing.Color.LightSalmon :
            System.Drawing.Color.LightGreen;
        string text = $"({completed} / {progressText})";
        string caption;

        // Select the color and value of the progress bar based on if there have been errors or not
        if (progress.HasErrored)
        {
            graphics.DrawRectangle(System.Drawing.Pens.Red, cellBounds.X, cellBounds.Y,
                cellBounds.Width - 2, cellBounds.Height - 2);
            caption = "Error";
        }
        else
        {
            // The comparison is against the nullable total, so "Complete" can only appear when the
            // total is known.
            caption = (completed == total) ? "Complete" : (completed == 0) ? "Not Started" : "In Progress";
        }

        // Draw the progress bar and the progress
        using var progressBrush = new System.Drawing.SolidBrush(progressBackgroundColor);
        using var textBrush = new System.Drawing.SolidBrush(cellStyle.ForeColor);
        graphics.FillRectangle(progressBrush, cellBounds.X + 2, cellBounds.Y + 2,
            System.Convert.ToInt32((progressAmount * cellBounds.Width) - 5), cellBounds.Height - 5);
        System.Drawing.SizeF captionSize = graphics.MeasureString(text, cellStyle.Font);
        float captionPosY = cellBounds.Y + (cellBounds.Height / 2) - (captionSize.Height / 2);
        graphics.DrawString(caption, cellStyle.Font, textBrush,
            cellBounds.X + 6, captionPosY);

        // Draw the iteration count, if progress has started
        if (completed != 0)
        {
            System.Drawing.SizeF textSize = graphics.MeasureString(text, cellStyle.Font);
            float textPosY = cellBounds.Y + (cellBounds.Height / 2) - (textSize.Height / 2);
            graphics.DrawString(text, cellStyle.Font, textBrush,
                cellBounds.Right - textSize.Width - 6, textPosY);
        }
    }
}
