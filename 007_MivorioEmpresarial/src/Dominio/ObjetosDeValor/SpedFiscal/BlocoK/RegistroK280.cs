/*
 * Holds one K280 register, identified by NomeRegistro. It carries user codes, DataCadastro and
 * DataAtualizacao, DataEstoque, the material, an owner code and DataLancamento. Positive and
 * negative correction quantities are kept as two separate decimals.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    public class RegistroK280
    {
        public string NomeRegistro
        {
            get { return "K280"; }
        }
        public int CodigoCorrecao { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAt { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// All four dates in this class are non-nullable, so unset ones read DateTime.MinValue.
        /// </summary>
        public DateTime DataEstoque { get; set; }
        public int CodigoMaterial { get; set; }
        /// <summary>
        /// Nothing here nets the positive correction against the negative one, so one instance can
        /// hold non-zero values in both.
        /// </summary>
        public decimal QuantidadeCorrecaoPositiva { get; set; }

        public decimal QuantidadeCorrecaoNegativa { get; set; }
        /// <summary>
        /// Tabela 4.3.1 do Sped Fiscal: Tipos de Estoque
        /// Número de controle conforme tipo de estoque => Mivorio: 1 (Próprio) e 2 (em Terceiros)
        /// </summary>
        public int TipoEstoque { get; set; }

        public int CodigoProprietario { get; set; }
        public DateTime DataLancamento { get; set; }
        public string CodigoIdentificacao { get; set; }
    }
}
