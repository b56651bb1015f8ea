/*
 * Maps rows of TBL_EMPRESAS_FLUXOGRAMA_FATURAMENTO to a linq2db entity holding four integer codes.
 * No member carries a key, identity or skip flag, so linq2db writes all four values on every
 * insert and update.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_EMPRESAS_FLUXOGRAMA_FATURAMENTO")]
    public class EmpresaFluxogramaFaturamento
    {
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }
    }
}
