using System.Collections.Generic;

namespace brinovia
{
    /// <summary>
    /// Gene p-values: Data holds the first layer, DataArray one array a layer.
    /// </summary>
    public class PValues
    {
        private double[] data;
        private List<double[]> dataArray;

        public double[] Data
        {
            get { return data; }
            set
            {
                if (data != value)
                {
                    data = value;
                }
            }
        }

        public List<double[]> DataArray
        {
            get { return dataArray; }
            set
            {
                if (dataArray != value)
                {
                    dataArray = value;
                }
            }
        }

        public PValues(double[] data)
        {
            this.data = data;
            this.dataArray = new List<double[]> { data };
        }

        /// <summary>
        /// Reads one p-value file a layer, the way Continuous reads its file.
        /// </summary>
        public PValues(params string[] paths)
        {
            this.dataArray = new List<double[]>();
            foreach (string path in paths)
            {
                dataArray.Add(new Continuous(path, double.NaN).getPvalues());
            }
            this.data = dataArray[0];
        }
    }
}
