/*
 * Maps rows of TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS through LINQ to SQL attributes,
 * each holding a serial number and observations for a material.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS")]
    public class ArmamentoNumeroSerie
    {
        [Column(Name = "CD_CODIGO")]
        public int Codigo { get; set; }
        /// <summary>
        /// Item and Estoque have no Column attribute, so LINQ to SQL neither loads nor saves them,
        /// and other code must fill them.
        /// </summary>
        public int Item { get; set; }

        [Column(Name ="CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name ="NR_SERIE")]
        public string NumeroSerie { get; set; }
        public string Estoque { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string Observacoes { get; set; }
    }
}
