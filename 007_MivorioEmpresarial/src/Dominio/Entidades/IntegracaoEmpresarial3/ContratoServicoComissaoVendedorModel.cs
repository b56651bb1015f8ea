/*
 * Maps ContratoServicoComissaoVendedor rows using public fields rather than properties. No column
 * is flagged as primary key, and ContratoServicoId is the only nullable one.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.IntegracaoEmpresarial3
{
    [Table(Name="ContratoServicoComissaoVendedor")]
    public class ContratoServicoComissaoVendedorModel
    {
        [Column(Name="Id")]
        public int Id;

        [Column(Name = "ContratoServicoId")]
        public int? ContratoServicoId;

        [Column(Name = "PercentualComissao")]
        public decimal PercentualComissao;

        [Column(Name = "NumeroParcelas")]
        public int NumeroParcelas;
    }
}
