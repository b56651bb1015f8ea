/*
 * Maps TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA through LINQ to SQL, keyed by CD_CODIGO. Each
 * row holds the system-recorded amount, the drawer amount, an optional converted amount and
 * FaltaSobra. Carteira and Moeda are extra text fields that sit outside the mapping.
 */
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA")]
    public class ConferenciaCaixa
    {
        #region Propriedades
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_CAIXA")]
        public Int32 CodigoCaixa { get; set; }

        /// <summary>
        /// CodigoCarteira and CodigoMoeda are nullable, so either link may be absent (NULL).
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public Int32? CodigoCarteira { get; set; }

        [Column(Name = "VL_REGISTRADO_SISTEMA")]
        public Decimal RegistradoSistema { get; set; }

        [Column(Name = "CD_MOEDA")]
        public Int32? CodigoMoeda { get; set; }

        [Column(Name = "VL_GAVETA")]
        public Decimal ValorGaveta { get; set; }

        [Column(Name = "VL_CONVERTIDO_MOEDA")]
        public Decimal? ValorMoeda { get; set; }

        /// <summary>
        /// FaltaSobra is stored as given and is not derived from ValorGaveta and RegistradoSistema
        /// in this class, so writers must keep the three consistent.
        /// </summary>
        [Column(Name = "VL_FALTA_SOBRA")]
        public Decimal FaltaSobra { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_CONFERENCIA_CEGA")]
        public Boolean UtilizaConferenciaCega { get; set; }

        /// <summary>
        /// This property has Campo(Ignorar = true) and no Column attribute, so LINQ to SQL neither
        /// reads nor writes it. It stays null unless code sets it.
        /// </summary>
        [Campo(Ignorar = true)]
        public String Carteira { get; set; }

        [Campo(Ignorar = true)]
        public String Moeda { get; set; }
        #endregion
    }
}
