/*
 * Maps rows of TBL_MATERIAIS_ALIQUOTA_UF_DIFAL_FCP through LinqToDB, pairing a material code and a
 * UF code with a decimal FCP percentage.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_MATERIAIS_ALIQUOTA_UF_DIFAL_FCP")]
    public class AliquotaUfDifalFcp: TabelaBase
    {
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "CD_UF")]
        public int CodigoUf { get; set; }
        [Column(Name = "PR_FCP_MATERIAL")]
        public decimal PorcentagemFcpMaterial { get; set; }
    }
}
