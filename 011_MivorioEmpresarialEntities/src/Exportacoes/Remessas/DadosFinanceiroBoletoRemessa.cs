/*
 * Maps rows of SRE_TMP_FINANCEIRO_BOLETOS_REMESSA to DadosFinanceiroBoletoRemessa through LINQ to
 * SQL attributes, filling each property from the column named in its Column attribute.
 * CD_LANCAMENTO is the only primary key, so a DataContext keeps one tracked object per
 * CodigoLancamento and can submit changes for this table. No value-type property is nullable, so
 * every mapped int, long, bool, decimal and DateTime column needs a value in each row that is
 * loaded.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas
{
    [Table(Name = "SRE_TMP_FINANCEIRO_BOLETOS_REMESSA")]
    public class DadosFinanceiroBoletoRemessa
    {
        /// <summary>
        /// Because this is the identity key, querying the same CodigoLancamento twice in one
        /// DataContext returns the same instance. LINQ to SQL rejects a change to this value on a
        /// tracked object when SubmitChanges runs.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_CPFCNPJ_CLIENTE")]
        public string CpfCnpjCliente { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public long NumeroDocumento { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal ValorSaldo { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string Endereco { get; set; }

        [Column(Name = "DS_ENTIDADE_EMPRESA")]
        public string NomeEmpresa { get; set; }

        [Column(Name = "DS_ENDERECO_EMPRESA")]
        public string EnderecoEmpresa { get; set; }

        [Column(Name = "DS_BAIRRO")]
        public string Bairro { get; set; }

        [Column(Name = "NR_CEP")]
        public string Cep { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string Cidade { get; set; }

        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        [Column(Name = "X_GERANOSSONUMERO")]
        public bool GerarNossoNumero { get; set; }

        [Column(Name = "NR_NOSSO_NUMERO")]
        public long NossoNumero { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int Carteira { get; set; }

        /// <summary>
        /// Rates come in pairs, an _ENTIDADE column and a plain one: for example
        /// PR_MULTA_BOLETO_ENTIDADE here and PR_MULTA_BOLETO on the next property. Discount,
        /// discount days and interest are paired the same way.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO_ENTIDADE")]
        public decimal PorcentagemMultaBoletoEntidade { get; set; }

        /// <summary>
        /// PerncentualMultaBoletoContaCorrente reads PR_MULTA_BOLETO, so the property name does not
        /// follow the column name.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal PerncentualMultaBoletoContaCorrente { get; set; }

        [Column(Name = "X_BANCO_EMITE_BOLETO")]
        public bool BancoEmiteBoleto { get; set; }

        [Column(Name = "PR_DESC_BOLETO_ENTIDADE")]
        public decimal PorcentagemDescontoBoletoEntidade { get; set; }

        [Column(Name = "PR_DESC_BOLETO_CONTA_CORRENTE")]
        public decimal PorcentagemDescontoBoletoContaCorrente { get; set; }

        /// <summary>
        /// Agency and its check digit are int here but string in DadosFinanceiroBoletoConvenio, so
        /// once a row is loaded the value no longer keeps any leading zero.
        /// </summary>
        [Column(Name = "NR_AGENCIA")]
        public int Agencia { get; set; }

        [Column(Name = "NR_AGENCIA_DV")]
        public int NumeroAgenciaDigitoVerificador { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO_ENTIDADE")]
        public int NumeroDiasDescontoBoletoEntidade { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumeroDiasDescontoBoleto { get; set; }

        [Column(Name = "DS_ACEITE")]
        public string Aceite { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }


        [Column(Name = "NR_CPFCNPJ_EMPRESA")]
        public string CpfCnpjEmpresa { get; set; }

        /// <summary>
        /// NumeroConvenio is long here but a string in DadosFinanceiroBoletoConvenio under the same
        /// column name, NR_CONVENIO.
        /// </summary>
        [Column(Name = "NR_CONVENIO")]
        public long NumeroConvenio { get; set; }

        [Column(Name = "PR_JUROS_BOLETO_ENTIDADE")]
        public decimal PorcentagemJurosBoletoEntidade { get; set; }

        [Column(Name = "DS_PROTESTAR")]
        public string Protestar { get; set; }

        /// <summary>
        /// NumeroDiasProtesto reads the entity-level column NR_DIAS_PROTESTO_ENTIDADE, despite the
        /// shorter property name.
        /// </summary>
        [Column(Name = "NR_DIAS_PROTESTO_ENTIDADE")]
        public int NumeroDiasProtesto { get; set; }

        /// <summary>
        /// This flag and OcorrenciaBaixa pair with CodigoComandoAlteracaoVencimento and
        /// CodigoComandoBaixa below. Both codes are non-nullable int, so a loaded row needs a value
        /// in them even when its flag is false.
        /// </summary>
        [Column(Name = "X_GERAR_OCORRENCIA_ALTERACAO_VENCIMENTO")]
        public bool OcorrenciaAlteracaoVencimento { get; set; }

        [Column(Name = "X_GERAR_OCORRENCIA_BAIXA")]
        public bool OcorrenciaBaixa { get; set; }

        [Column(Name = "DS_EMAIL")]
        public string EmailPagador { get; set; }

        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal PorcentagemJurosBoleto { get; set; }

        [Column(Name = "NR_BANCO")]
        public int NumeroBanco { get; set; }

        [Column(Name = "X_MOSTRAR_VALOR_MULTA")]
        public bool MostrarValorMulta { get; set; }

        [Column(Name = "CD_CONVENIO")]
        public int CodigoConvenio { get; set; }

        [Column(Name = "CD_COMANDO_BAIXA")]
        public int CodigoComandoBaixa { get; set; }

        [Column(Name = "CD_COMANDO_ALTERACAO_VENCIMENTO")]
        public int CodigoComandoAlteracaoVencimento { get; set; }

        [Column(Name = "CD_COMANDO")]
        public int CodigoComando { get; set; }
    }
}
