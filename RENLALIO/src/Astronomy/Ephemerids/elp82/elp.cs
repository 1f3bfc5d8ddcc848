/*
 * Holds thirty-six public lists of coefficient records in one class, one list per numeric suffix
 * from 1 to 36 with each number used exactly once. The suffixes group by record type: MainBin
 * takes 1 to 3, PlanPerBin takes 10 to 21, and FigurBin takes 4 to 9 and 22 to 36. No list is
 * created here, so each field stays null until some code assigns it.
 */
using System.Collections.Generic;

using RENLALIO.Astronomy.Ephemerids.elp82;

namespace RENLALIO.Astronomy.Ephemerids.elp82
{
    public partial class elp
    {
        public List<MainBin> main_1;
        public List<MainBin> main_2;
        public List<MainBin> main_3;

        /// <summary>
        /// The FigurBin suffixes skip from 9 to 22 because 10 to 21 belong to the PlanPerBin lists
        /// below.
        /// </summary>
        public List<FigurBin> figur_4;
        public List<FigurBin> figur_5;
        public List<FigurBin> figur_6;
        public List<FigurBin> figur_7;
        public List<FigurBin> figur_8;
        public List<FigurBin> figur_9;
        public List<FigurBin> figur_22;
        public List<FigurBin> figur_23;
        public List<FigurBin> figur_24;
        public List<FigurBin> figur_25;
        public List<FigurBin> figur_26;
        public List<FigurBin> figur_27;
        public List<FigurBin> figur_28;
        public List<FigurBin> figur_29;
        public List<FigurBin> figur_30;
        public List<FigurBin> figur_31;
        public List<FigurBin> figur_32;
        public List<FigurBin> figur_33;
        public List<FigurBin> figur_34;
        public List<FigurBin> figur_35;
        public List<FigurBin> figur_36;

        public List<PlanPerBin> PlanPer_10;
        public List<PlanPerBin> PlanPer_11;
        public List<PlanPerBin> PlanPer_12;
        public List<PlanPerBin> PlanPer_13;
        public List<PlanPerBin> PlanPer_14;
        public List<PlanPerBin> PlanPer_15;
        public List<PlanPerBin> PlanPer_16;
        public List<PlanPerBin> PlanPer_17;
        public List<PlanPerBin> PlanPer_18;
        public List<PlanPerBin> PlanPer_19;
        public List<PlanPerBin> PlanPer_20;
        public List<PlanPerBin> PlanPer_21;
    }
}
