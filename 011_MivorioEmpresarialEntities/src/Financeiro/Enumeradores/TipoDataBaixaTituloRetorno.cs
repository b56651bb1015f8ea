namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
        /// <summary>
        /// NaoConfigurado (0) falls back to the current date.
        /// </summary>
        public enum TipoDataBaixaTituloRetorno
        {
            /// <summary>
            /// Preencher Value Date com a data atual.
            /// </summary>
            NaoConfigurado = 0,

            /// <summary>
            /// Preencher Value Date com a data de liquidação.
            /// </summary>
            DataLiquidacao = 1,

            /// <summary>
            /// Preencher Value Date com a data de crédito.
            /// </summary>
            DataCredito = 2,

            /// <summary>
            /// Nomes dos mesmos dois valores usados pelos serviços de retorno de cada banco.
            /// </summary>
            PelaDataDeOcorrencia = DataLiquidacao,
            Ocorrencia = DataLiquidacao,
            DataMovimento = DataLiquidacao,
            PelaDataDeCredito = DataCredito,
            Credito = DataCredito,
            DataCreditoCC = DataCredito,
            Processamento = DataCredito

        }
}
