/*
 * Wraps an NF-e access key validated in the constructor and reads each field from fixed character
 * positions, turning them into a NotaFiscalReferenciada.
 */
using System;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento.Validacoes;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class ChaveNFe
    {
        private readonly string _chaveNFe;
        public ChaveNFe(string chaveNFe)
        {
            new ChaveNFeValidacao().Validar(chaveNFe);
            _chaveNFe = chaveNFe;
        }
        public NotaFiscalReferenciada ExtrairInformacoesChaveNFe()
        {
            return new NotaFiscalReferenciada
            {
                ChaveNfe = _chaveNFe,
                Cnpj = CnpjEmitente,
                Documento = NumeroNfe,
                Modalidade = Modelo,
                Emissao = Convert.ToDateTime("01/" + DataEmissaoAAMM.Substring(2, 2) + "/" + DataEmissaoAAMM.Substring(0, 2)),
                Serie = Serie,
                Uf = CodigoUF
            };
        }

        /// <summary>
        /// The offsets span 44 characters (2+4+14+2+3+9+1+8+1); DigitoVerificador reads index 43,
        /// so a shorter key throws ArgumentOutOfRangeException when that property is read.
        /// </summary>
        public string CodigoUF
        {
            get { return _chaveNFe.Substring(0, 2); }
        }
        public string DataEmissaoAAMM
        {
            get { return _chaveNFe.Substring(2, 4); }
        }

        public string CnpjEmitente
        {
            get { return _chaveNFe.Substring(6, 14); }
        }

        public string Modelo
        {
            get { return _chaveNFe.Substring(20, 2); }
        }

        public string Serie
        {
            get { return _chaveNFe.Substring(22, 3); }
        }

        public string NumeroNfe
        {
            get { return _chaveNFe.Substring(25, 9); }
        }

        public string FormaEmissao
        {
            get { return _chaveNFe.Substring(34, 1); }
        }

        public string CodigoNumerico
        {
            get { return _chaveNFe.Substring(35, 8);  }
        }

        public string DigitoVerificador 
        {
            get { return _chaveNFe.Substring(43, 1); }
        }

    }
}
