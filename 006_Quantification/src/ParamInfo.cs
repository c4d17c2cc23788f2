/*
 * Clone copies all three members into a new instance, including the private name, which has no
 * public setter.
 */
using System;
namespace Quantification { 
    public class ParamInfo: ICloneable {
        private String name = "";
        public double Value;
        public bool Hold;

        public String Name {
            get {
                return name;
            }
        }

        public object Clone() {
            ParamInfo newParam = new ParamInfo();
            newParam.Value = Value;
            newParam.Hold = Hold;
            newParam.name = name;
            return newParam;
        }
    }
}
