/*
 * Holds three mind statistics, filled from a MindSnapshot or from three integers, plus a sign for
 * each statistic; only the three signs travel over a Photon stream.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts
{
    public class VisibleStats 
    {
        public VisibleStats(MindSnapshot snapshot)
        {
            Concentration = snapshot.Concentration;
            Enjoyment = snapshot.Enjoyment;
            Knowledge = snapshot.Knowledge;            
        }

        public VisibleStats(int x, int y, int z)
        {
            Concentration = x;
            Enjoyment = y;
            Knowledge = z;
        }

        public float Concentration { get; set; }
        public int ConcentrationSign { get; set; }

        public float Enjoyment { get; set; }
        public int EnjoymentSign { get; set; }

        public float Knowledge { get; set; }
        public int KnowledgeSign { get; set; }

        /// <summary>
        /// Writes only the signs, in the order concentration, enjoyment, knowledge. Deserialize
        /// must read them back in that same order, and the statistic values themselves are not
        /// sent.
        /// </summary>
        public void Serialize(PhotonStream stream)
        {
            stream.SendNext(ConcentrationSign);
            stream.SendNext(EnjoymentSign);
            stream.SendNext(KnowledgeSign);
        }

        public void Deserialize(PhotonStream stream)
        {
            ConcentrationSign = (int)stream.ReceiveNext();
            EnjoymentSign = (int)stream.ReceiveNext();
            KnowledgeSign = (int)stream.ReceiveNext();
        }
    }
}
