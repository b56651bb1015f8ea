/*
 * Reads a text file through a replaceable line reader and turns it into AidfSerieNota entities.
 * LerDados parses the first "H" record as a header and stores it in a field. It then maps each "D"
 * record through GerarAdif. GerarAdif combines the record's fields with the company, branch, user
 * and series codes given to the constructor and with the header's municipal registration. It
 * therefore depends on the header field being set first.
 */
namespace Mivorio.Empresarial.Negocios.Importacoes
{
    using Mivorio.Empresarial.Entities.Filial;
    using Mivorio.Empresarial.Entities.Importacoes.Aidf;
    using Mivorio.Empresarial.Utilitarios.Recursos;
    using Mivorio.LeitorArquivo;
    using Mivorio.LeitorArquivo.Enumeradores;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ImportacaoAidfSiappaServico
    {
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly int _codigoUsuario;
        private readonly int _codigoSerie;
        private CabecalhoAidfSiappa _cabecalho;
        private readonly string _caminhoArquivo;
        /// <summary>
        /// Public and settable, so another ILeitorArquivo can replace the default text reader
        /// before LerDados is called.
        /// </summary>
        public ILeitorArquivo LeitorArquivo { get; set; } = new LeitorArquivoTexto();

        public ImportacaoAidfSiappaServico(int codigoEmpresa, int codigoFilial, int codigoUsuario, int codigoSerie,  string caminhoArquivo)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            _caminhoArquivo = caminhoArquivo;
            _codigoSerie = codigoSerie;
        }


        /// <summary>
        /// Both NumeroRps and NumeroSequencial take the record's SequencialRps, and both timestamps
        /// take the local time at which the record is mapped.
        /// </summary>
        private AidfSerieNota GerarAdif(DadosAidfSiappa dado)
        {
           return new AidfSerieNota()
            {
                NumeroRps = dado.SequencialRps,
                CodigoTipoRegistro = "D",
                CodigoEmpresa = this._codigoEmpresa,
                CodigoFilial = this._codigoFilial,
                CodigoUsuarioAtualizou = this._codigoUsuario,
                CodigoUsuario = this._codigoUsuario,
                InscricaoMunicipalEmpresa = _cabecalho.InscricaoMunicipal,
                CodigoVerificacao = dado.CodigoVerificacao,
                NumeroSequencial = dado.SequencialRps,
                CodigoSerie = _codigoSerie,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
            };
        }


        public List<AidfSerieNota> LerDados()
        {
            var linhas = LeitorArquivo.LerLinhas(_caminhoArquivo);

            // An empty file yields an empty list without reading a header, so _cabecalho stays
            // unset.
            if (!linhas.Any())
            {
                return new List<AidfSerieNota>();
            }

            // First throws when the lines contain no "H" record, and only the first header found
            // is used.
            _cabecalho = new Leitor(linhas).LerDados<CabecalhoAidfSiappa>("H", TipoIdentificacao.Texto).First();

            // ToList runs GerarAdif immediately, while _cabecalho holds this file's header.
            return new Leitor(linhas)
                    .LerDados<DadosAidfSiappa>("D", TipoIdentificacao.Texto).Select(x => GerarAdif(x)).ToList();
        }
    }
}
