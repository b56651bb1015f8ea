/*
 * Describes one row of TBL_ENTIDADES_ADIANTAMENTOS using only LINQ to SQL Column attributes, so
 * EntidadeBaseMapper<T> can map it even though it does not derive from EntidadeBase. Without that
 * base class, no inherited user-name or update-date columns apply. Instead it declares its own
 * DT_CADASTRO and a nullable CD_USUARIOAT.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_ENTIDADES_ADIANTAMENTOS")]
    public class EntidadeAdiantamento
    {
        /// <summary>
        /// The mapper maps the primary key with KeyType.Identity, so CD_ID is left for the database
        /// to assign on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        /// <summary>
        /// Entry and exit amounts are separate non-nullable decimals, so a row with only one side
        /// set stores 0 in the other.
        /// </summary>
        [Column(Name = "VL_ENTRADA")]
        public decimal vlEntrada { get; set; }

        [Column(Name = "VL_SAIDA")]
        public decimal vlSaida { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }

        [Column(Name = "CD_LCTO_TRANSFERENCIA")]
        public int? cdLctoTransferencia { get; set; }

        [Column(Name = "DS_REFERENTE")]
        public string dsReferente { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_ENTRADA")]
        public int cdContaCorrenteEntrada { get; set; }

        [Column(Name = "CD_LCTO_CP")]
        public int? cdLctoCp { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int? nrParcela { get; set; }

        [Column(Name = "CD_ITEM")]
        public int? cdItem { get; set; }

        [Column(Name = "X_ADTO_FORNECEDOR")]
        public bool xAdtoFornecedor { get; set; }

        [Column(Name = "X_ADTO_CLIENTE")]
        public bool xAdtoCliente { get; set; }

        [Column(Name = "CD_LCTO_CR")]
        public int? cdLctoCr { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_SAIDA")]
        public int? cdContaCorrenteSaida { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
        public int? cdPdvStandalone { get; set; }

        [Column(Name = "NR_SERIE_STANDALONE")]
        public string nrSerieStandalone { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so if it is never set it holds DateTime.MinValue, and
        /// that is the value written.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int? cdUsuarioat { get; set; }

        [Column(Name = "X_ADTO_FUNCIONARIO")]
        public bool xAdtoFuncionario { get; set; }
    }
}
