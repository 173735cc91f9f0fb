/*
 * Keeps graph values newest-first in a list: AddValue pushes at index 0, clamps negatives to zero
 * and trims to MaximumValues, while MergeGraphData adds another series onto this one index by
 * index.
 */
using System;  
using System.Collections.Generic;  
  
namespace ProgressGraph  
{  
    /// <summary>  
    /// This class is a simple source for data  
    /// to be stored inside the it and then the  
    /// Graph control will get it.  
    /// </summary>  
    public class GraphData : List<decimal>  
    {  
        /// <summary>  
        /// Max number of values  
        /// </summary>  
        public int MaximumValues { set; get; }  
  
        ///<summary>  
        /// Add value to the begining of the list.  
        /// if MaximumValues is greater than zero then  
        /// default type of action is used to control the data   
        /// values, i.e. Dynamic Window  
        /// </summary>  
        public void AddValue(decimal value)  
        {  
            //Don't allow negative numbers  
            this.Insert(0, Math.Max(value, 0));  
              
            // With MaximumValues 3 and [5,4,3], AddValue(6) gives [6,5,4,3], then RemoveRange
            // drops every value past the cap, the oldest, to leave [6,5,4]; a MaximumValues of
            // zero or less means no cap.
            if (MaximumValues > 0 && this.Count > MaximumValues)  
                this.RemoveRange(MaximumValues, this.Count - MaximumValues);  
        }  
  
        /// <summary>  
        /// Just and another method to carry on the values in  
        /// this form  
        /// </summary>  
        public void MergeGraphData(GraphData dataToMerge)  
        {  
            // Entries are summed by age, so [1,2] merged with [10,20,30] becomes [11,22,30];
            // values are neither clamped nor capped here.
            for (int i = 0; i < dataToMerge.Count; i++)  
            {  
                if (i < this.Count)  
                    this[i] += dataToMerge[i];  
                else  
                    Add(dataToMerge[i]);  
            }  
        }  
    }  
}  
