/*
 * Maps one row of TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS through LINQ to SQL, keyed by the
 * nullable ID column and deriving from EntidadeBase.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    [Table(Name = "TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS")]
    public class ContratoDetalhamentoHoras : EntidadeBase
    {
        [Column(Name = "ID", IsPrimaryKey = true)]
        public int? id { get; set; }

        [Column(Name = "ID_HORAS_CONTRATO")]
        public int? idHorasContrato { get; set; }

        [Column(Name = "ID_CONTRATO")]
        public int idContrato { get; set; }

        /// <summary>
        /// vlHora and vlReajustado are non-nullable decimals, so a NULL in either column fails
        /// materialization.
        /// </summary>
        [Column(Name = "VL_HORA")]
        public decimal vlHora { get; set; }

        [Column(Name = "X_HORA_PADRAO")]
        public bool XHoraPadrao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CdFilial { get; set; }

        [Column(Name = "VL_REAJUSTADO")]
        public decimal vlReajustado { get; set; }

        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }

        /// <summary>
        /// Carries no Column attribute, so LINQ to SQL neither loads nor saves it; it stays null
        /// unless other code fills it.
        /// </summary>
        public string dsHorasContrato { get; set; }
    }
}
