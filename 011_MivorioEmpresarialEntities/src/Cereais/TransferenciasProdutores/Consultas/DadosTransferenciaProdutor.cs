using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais.TransferenciasProdutores.Consultas
{
    /// <summary>
    /// Classe que carrega os dados da transferencia de produtores
    /// </summary>
    public class DadosTransferenciaProdutor : TransferenciaProdutor
    {
        #region atributos de entidade
        /// <summary>
        /// Atributo que carrega o login do usuario da transferencia
        /// </summary>
        [Column(Name = "DS_LOGIN")]
        public string Login { get; set; }

        /// <summary>
        /// Atributo que carrega o login do usaurio que alterou a transferencia
        /// </summary>
        [Column(Name = "DS_LOGINAT")]
        public string LoginAtualizou { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da empresa base da transferencia
        /// </summary>
        [Column(Name = "DS_EMPRESA")]
        public string Empresa { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da filial base da transferencia
        /// </summary>
        [Column(Name = "DS_FILIAL")]
        public string Filial { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da operacao da transferencia
        /// </summary>
        [Column(Name = "DS_OPERACAO")]
        public string Operacao { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao do material
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao do produtor de saida
        /// </summary>
        [Column(Name = "DS_PRODUTOR_SAIDA")]
        public string ProdutorSaida { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao do produtor de entrada
        /// </summary>
        [Column(Name = "DS_PRODUTOR_ENTRADA")]
        public string ProdutorEntrada { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da unidade produtiva de saida
        /// </summary>
        [Column(Name = "DS_UNIDADE_PRODUTIVA_SAIDA")]
        public string UnidadeProdutivaSaida { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da unidade produtiva de entrada
        /// </summary>
        [Column(Name = "DS_UNIDADE_PRODUTIVA_ENTRADA")]
        public string UnidadeProdutivaEntrada { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da safra
        /// </summary>
        [Column(Name = "DS_SAFRA")]
        public string Safra { get; set; }

        /// <summary>
        /// Atributo que carrega o codigo da nota de entrada gerada para a transferencia
        /// </summary>
        public int? CodigoNotaEntrada { get; set; }

        /// <summary>
        /// Atributo que carrega o codigo da nota de saida gerada para a transferencia
        /// </summary>
        public int? CodigoNotaSaida { get; set; }

        /// <summary>
        /// Atributo que carrega a descricao da variedade
        /// </summary>
        public string DescricaoVariedade { get; set; }

        /// <summary>
        /// Atributo que carrega o número da soja para envio para a Monsanto
        /// </summary>
        public int? NumeroMonsantoSoja { get; set; }

        /// <summary>
        /// Atributo que carrega o número do resultado do teste para envio para a Monsanto
        /// </summary>
        public int? NumeroMonsantoResultadoTeste { get; set; }

        /// <summary>
        /// Atributo que carrega o código do outro recebedor para enviar para Monsanto
        /// </summary>
        public int? CodigoMonsantoOutroRecebedor { get; set; }

        #endregion atributos de entidade
    }
}
