using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de TBL_ENTIDADES.
    /// </summary>
    [Table(Name = "TBL_ENTIDADES")]
    public class Entidade : IEntidadeBase
    {
        /// <summary>
        /// Obtém ou define o código da entidade.
        /// DB Type: INT PRIMARY KEY IDENTITY(1, 1) NOT NULL
        /// </summary>
        [Column(Name = "CD_ENTIDADE", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o nome da entidade.
        /// DB Type: CHAR(70) NOT NULL
        /// </summary>
        [Column(Name = "DS_ENTIDADE")]
        public string Nome { get; set; }
        /// <summary>
        /// Obtém ou define o nome fantasia da entidade.
        /// DB Type: CHAR(30) NULL
        /// </summary>
        [Column(Name = "DS_FANTASIA")]
        public string NomeFantasia { get; set; }
        /// <summary>
        /// Obtém ou define o código do convênio da empresa.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_EMPRESA_CONVENIO")]
        public Int32? CodigoConvenioEmpresa { get; set; }
        /// <summary>
        /// Obtém ou define o código do convênio da entidade.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_CONVENIO")]
        public Int32? CodigoConvenio { get; set; }
        /// <summary>
        /// Obtém ou define o código da cidade.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_CIDADE")]
        public int CodigoCidade;
        /// <summary>
        /// Obtém ou define o código da filial (TBL_EMPRESA_FILIAIS).
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial;
        /// <summary>
        /// Obtém ou define se deve ser descontada a retenção do total da nota.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_DESCONTA_RETENCAO_TOTAL_NF")]
        public bool DescontarRetencaoTotalNota { get; set; }
        /// <summary>
        /// Obtém ou define o número de endereço.
        /// DB Type: CHAR(6) NULL
        /// </summary>
        [Column(Name = "NR_NUMERO")]
        public string NumeroEndereco { get; set; }
        /// <summary>
        /// Obtém ou define o número do melhor dia de vencimento.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_MELHOR_DIA")]
        public int NumeroMelhorDiaVencimento { get; set; }
        /// <summary>
        /// Obtém ou define o número do melhor dia da virada.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_MELHOR_DIA_DA_VIRADA")]
        public int NumeroMelhorDiaVirada { get; set; }
        /// <summary>
        /// Obtém ou define o número de CPF/CNPJ da entidade.
        /// DB Type: CHAR(18) NOT NULL
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string NumeroCPFCNPJ { get; set; }
        /// <summary>
        /// Obtém ou define o número de sequenciamento.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_SEQUENCIAL")]
        public int NumeroSequencial { get; set; }
        /// <summary>
        /// Obtém ou define o número de inscrição estadual da entidade.
        /// DB Type: CHAR(16) NOT NULL
        /// </summary>
        [Column(Name = "NR_IE")]
        public string InscricaoEstadual = "ISENTO";
        /// <summary>
        /// Obtém ou define o código do vendedor (TBL_VENDEDORES).
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public Int32? CodigoVendedor { get; set; }
        /// <summary>
        /// Obtém ou define o email da entidade.
        /// DB Type: CHAR(100) NULL
        /// </summary>
        [Column(Name = "DS_EMAIL")]
        public string Email;
        /// <summary>
        /// Obtém ou define o código do usuário que cadastrou.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário que atualizou.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro da entidade.
        /// DB Type: DATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da última atualização.
        /// DB Type: DATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define a data do aniversário.
        /// DB Type: SMALLDATETIME NULL.
        /// </summary>
        [Column(Name = "DT_ANIVERSARIO")]
        public DateTime? DataAniversaio { get; set; }
        /// <summary>
        /// Obtém ou define o endereço.
        /// DB Type: CHAR(40) NULL
        /// </summary>
        [Column(Name = "DS_ENDERECO")]
        public string Endereco;
        /// <summary>
        /// Obtém ou define o bairro.
        /// </summary>
        [Column(Name = "DS_BAIRRO")]
        public string Bairro;
        /// <summary>
        /// Obtém ou define o descricao de logradouro do Cidasc.
        /// DB Type: char (4) NULL
        /// </summary>
        [Column(Name = "DS_LOGRADOURO_CIDASC")]
        public string Logradouro { get; set; }
        /// <summary>
        /// Obtém ou define o UF do RG da entidade.
        /// DB Type: CHAR(2) NULL
        /// </summary>
        [Column(Name = "DS_UF_RG")]
        public string UFRG { get; set; }
        /// <summary>
        /// Obtém ou define o telefone da entidade.
        /// DB Type: CHAR(15) NULL
        /// </summary>
        [Column(Name = "NR_TELEFONE")]
        public string Telefone { get; set; }
        /// <summary>
        /// Obtém ou define a taxa do FUNRURAL
        /// DB Type: DECIMAL NOT NULL
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public decimal Funrural { get; set; }
        /// <summary>
        /// Obtém ou define a taxa do SENAR
        /// DB Type: DECIMAL NOT NULL
        /// </summary>
        [Column(Name = "AL_SENAR")]
        public decimal Senar { get; set; }
        /// <summary>
        /// Obtém ou define a porcentagem da comissão do vendedor.
        /// DB Type: SMALLMONEY NOT NULL
        /// </summary>
        [Column(Name = "PR_COMISSAO_VENDEDOR")]
        public decimal ComissaoVendedor { get; set; }
        /// <summary>
        /// Obtém ou define a porcentagem da comissão de produto da entidade.
        /// DB Type: SMALLMONEY NOT NULL
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal ComissaoProduto { get; set; }
        /// <summary>
        /// Obtém ou define a porcentagem da comissão de serviço da entidade.
        /// DB Type: SMALLMONEY NOT NULL
        /// </summary>
        [Column(Name = "PR_COMISSAO_SERV")]
        public decimal ComissaoServico { get; set; }
        /// <summary>
        /// Obtém ou define o código postal da entidade.
        /// DB Type: CHAR(9) NULL
        /// </summary>
        [Column(Name = "NR_CEP")]
        public string CEP;
        /// <summary>
        /// Obtém ou define o endereço complementar.
        /// DB Type: CHAR(20) NOT NULL
        /// </summary>
        [Column(Name = "DS_COMPLEMENTO")]
        public string DescricaoComplemento { get; set; }
        /// <summary>
        /// Obtém ou define o CPF/CNPJ sem formatação da entidade.
        /// DB Type: VARCHAR(14)
        /// </summary>
        [Column(Name = "NR_CPFCNPJ_SEM_FORMATO")]
        public string NumeroCPFCNPJSemFormatacao;
        /// <summary>
        /// Obtém ou define o número de cadastrado profissional Cidasc.
        /// DB Type: CHAR(20)
        /// </summary>
        [Column(Name = "NR_CADASTRO_PROFISSIONAL_CIDASC")]
        public string CadastroProfissionalCidasc { get; set; }
        /// <summary>
        /// Obtém ou define o percentual de desconto boleto.
        /// DB Type: SMALLMONEY NULL
        /// </summary>
        [Column(Name = "PR_DESC_BOLETO")]
        public decimal PercentualDescontoBoleto { get; set; }
        /// <summary>
        /// Obtém ou define o número de dias de desconto boleto.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumerodiasDescontoBoleto { get; set; }
        /// <summary>
        /// Obtém ou define o código da Classificação em TBL_ENTIDADES_CLASSIFICACAO.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO")]
        public Int32? CodigoClassificacao { get; set; }
        /// <summary>
        /// Obtém ou define o cliente.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_CLIENTE")]
        public bool Cliente;
        /// <summary>
        /// Obtém ou define o número do DDD.
        /// DB Type: CHAR(4) NULL
        /// </summary>
        [Column(Name = "NR_DDD")]
        public string NumeroDDD { get; set; }
        /// <summary>
        /// Obtém ou define o número de telefone.
        /// DB Type: CHAR(18) NULL
        /// </summary>
        [Column(Name = "NR_DDD_CELULAR")]
        public string NumeroDDDCelular { get; set; }
        /// <summary>
        /// Obtém ou define o celular.
        /// DB Type: CHAR (12) NULL
        /// </summary>
        [Column(Name = "NR_CELULAR")]
        public string NumeroCelular { get; set; }
        /// <summary>
        /// Obtém ou define o DDD de Trabalho.
        /// DB Type: CHAR(4) NULL
        /// </summary>
        [Column(Name = "NR_DDD_TRABALHO")]
        public string NumeroDDDTrabalho { get; set; }
        /// <summary>
        /// Obtém ou define o telefone de trabalho.
        /// DB Type: CHAR(15) NULL
        /// </summary>
        [Column(Name = "NR_TELEFONE_TRABALHO")]
        public string NumeroTelefoneTrabalho { get; set; }
        /// <summary>
        /// Obtém ou define o CRC do Contador.
        /// DB Type: CHAR(20)
        /// </summary>
        [Column(Name = "NR_CRC_CONTADOR")]
        public string CrcContador { get; set; }
        /// <summary>
        /// Obtém ou define se é produtor rural.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_PRODUTOR_RURAL")]
        public bool ProdutorRural { get; set; }
        /// <summary>
        /// Obtém ou define se é fornecedor.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_FORNECEDOR")]
        public bool Fornecedor { get; set; }
        /// <summary>
        /// Obtém ou define se o funcionário.
        /// DB Type: BIT NULL
        /// </summary>
        [Column(Name = "X_FUNCIONARIO")]
        public bool Funcionario { get; set; }
        /// <summary>
        /// Obtém ou define se enviar o DANFE em PDF.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_ENVIAR_DANFE_PDF")]
        public bool EnviarDanfePDF { get; set; }
        /// <summary>
        /// Obtém ou define o código da tabela de preço (TBL_PRODUTOS_TABELA_PRECO).
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO")]
        public Int32? CodigoTabelaPreco { get; set; }
        /// <summary>
        /// Obtém o código do tipo de entidade estadual.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "NR_INDICADOR_INSC_ESTADUAL")]
        public int NumeroIndicadorInscricaoEstadual { get; set; }
        /// <summary>
        /// Obtém ou define a observação da entidade.
        /// DB Type: VARCHAR() NOT NULL  
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }
        /// <summary>
        /// Obtém ou define se deve ser descontada a retenção do total da nota.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_DESCONTAR_RETENCAO_FORNECEDOR_TOTAL_NF")]
        public bool DescontarRetencaoFornecedorTotalNota { get; set; }
        /// <summary>
        /// Entidade Pública
        /// DB Type: INT
        /// </summary>
        [Column(Name = "X_ENTIDADE_PUBLICA")]
        public TipoEntidadePublica EntidadePublica { get; set; }
        /// <summary>
        /// Descrição da filial que a entidade esta vínculada
        /// DB Type: Varchar (50)
        /// </summary>
        [Column(Name = "DS_FILIAL_ENTIDADE")]
        public string DescricaoFilialEntidade { get; set; }
        /// <summary>
        /// Tipo de entidade
        /// DB Type: INT
        /// </summary>
        [Column(Name = "NR_TIPO_ENTE_GOVERNAMENTAL")]
        public int TipoEnteGovernamental { get; set; }
        /// <summary>
        /// Obtém ou define se o cliente é ativo.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool Ativo;
        /// <summary>
        /// Obtém ou define se retem pis.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_RETEM_PIS")]
        public bool RetemPis;
        /// <summary>
        /// Obtém ou define se retem cofins.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_RETEM_COFINS")]
        public bool RetemCofins;
        /// <summary>
        /// Obtém ou define se retem ISS
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_RETEM_ISS")]
        public bool RetemISS;
    }
}
