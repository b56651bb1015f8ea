/*
 * Binds rows of TBL_FINANCEIRO_CONTA_CORRENTE to objects for LINQ to SQL, with one property per
 * column named in its Column attribute. Codes such as cdEmpresa, cdEntidade and cdContaCtb are
 * plain integers, and no Association attribute is declared, so related rows are never loaded
 * through this type and any join is written in the query. With no version member, every mapped
 * column takes part in the optimistic concurrency check of an update.
 */
using System;
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE")]
    public class ContaCorrente
    {
        /// <summary>
        /// The key is not IsDbGenerated, so LINQ to SQL inserts whatever value the property holds
        /// and reads no generated key back. Code and description are the two members that carry
        /// SearchColumn and Filter attributes, with widths 10 and 90.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdContaCorrente { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        /// <summary>
        /// This member is nullable, so a NULL column loads as null. A non-nullable int mapped to a
        /// column holding NULL makes LINQ to SQL throw while materializing the row.
        /// </summary>
        [Column(Name = "CD_BACEN")]
        public int? cdBacen { get; set; }

        [Column(Name = "CD_CONTA_CTB")]
        public int cdContaCtb { get; set; }

        [Column(Name = "CD_TIPO")]
        public int cdTipo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_CONTA_CORRENTE")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsContaCorrente { get; set; }

        [Column(Name = "DS_TEXTO_BOLETO")]
        public string dsTextoBoleto { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// Agency and account numbers and their check digits are held as strings, so leading zeros
        /// and non-digit characters pass through unchanged.
        /// </summary>
        [Column(Name = "NR_AGENCIA")]
        public string nrAgencia { get; set; }

        [Column(Name = "NR_AGENCIA_DV")]
        public string nrAgenciaDv { get; set; }

        [Column(Name = "NR_CONTACORRENTE")]
        public string nrContacorrente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_DV")]
        public string nrContacorrenteDv { get; set; }

        /// <summary>
        /// The boleto percentages and amounts are decimals that start at 0 on a new object, and an
        /// insert writes that 0 if they are left unset.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal prMultaBoleto { get; set; }

        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal prJurosBoleto { get; set; }

        [Column(Name = "PR_DESC_BOLETO")]
        public decimal prDescBoleto { get; set; }

        [Column(Name = "VL_ACREC_BOLETO")]
        public decimal vlAcrecBoleto { get; set; }

        [Column(Name = "VL_LIMITE")]
        public decimal vlLimite { get; set; }

        [Column(Name = "VL_SALDO_INDICE")]
        public decimal vlSaldoIndice { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal vlSaldo { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [Column(Name = "X_GERA_MOV")]
        public bool xGeraMov { get; set; }

        [Column(Name = "X_EXIBE_FLUXO_CAIXA")]
        public bool xExibeFluxoCaixa { get; set; }

        [Column(Name = "DS_RELATORIO")]
        public string dsRelatorio { get; set; }
        
        [Column(Name = "X_TRANSITORIA")]        
        public bool xTransitoria { get; set; }
        
        [Column(Name = "X_CONTA_ADIANTAMENTO")]        
        public bool xContaAdiantamento { get; set; }

        [Column(Name = "X_CONTA_ADIANTAMENTO_CLIENTE")]        
        public bool xContaAdiantamentoCliente { get; set; }
        
        [Column(Name = "X_EXIBIR_TODAS_FILIAIS")]        
        public bool xExibirTodasFiliais { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int nrDiasDescontoBoleto { get; set; }

        [Column(Name = "NR_REDE_TEF")]
        public int? nrRedeTef { get; set; }

        [Column(Name = "CD_IMPORTACAO")]
        public int? cdImportacao { get; set; }

        [Column(Name = "NR_CONVENIO_DDA")]
        public string nrConvenioDda { get; set; }

        [Column(Name = "X_CONTA_DDA")]
        public bool xContaDda { get; set; }
    }
}
