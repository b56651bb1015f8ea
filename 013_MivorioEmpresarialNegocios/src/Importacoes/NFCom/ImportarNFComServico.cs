/*
 * Reads either one XML file or every *.xml file directly inside a folder. For each file it finds
 * the first NFCom element in the nfcom namespace and maps it through NFComImportacaoMapper into an
 * NFComCabecalho that records its source path. ObterNFComImportar is the entry point: it clears
 * one shared list, the readers append to it, and that same list is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mivorio.Empresarial.Entities.Importacoes.NFCom;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFCom
{
    public class ImportarNFComServico
    {
        /// <summary>
        /// Every call returns this same list instance, so a later call clears the list an earlier
        /// caller still holds.
        /// </summary>
        private readonly List<NFComCabecalho> _listaNFComImportar;
        private readonly NFComImportacaoMapper _mapper;
        private readonly XNamespace _namespace = "http://www.portalfiscal.inf.br/nfcom";

        public ImportarNFComServico()
        {
            _listaNFComImportar = new List<NFComCabecalho>();
            _mapper = new NFComImportacaoMapper();
        }

        private bool IsDiretorio(string caminhoDiretorio)
        {
            return Directory.Exists(caminhoDiretorio);
        }

        private void LerDiretorioXml(string caminhoDiretorio)
        {
            if (!Directory.Exists(caminhoDiretorio)) return;

            // Only the top folder is searched, not subfolders. A file without an NFCom tag throws
            // and stops the loop, leaving the files read so far in the list.
            var arquivosXml = Directory.GetFiles(caminhoDiretorio, "*.xml");
            foreach (var arquivo in arquivosXml)
            {
                LerArquivoXml(arquivo);
            }
        }

        private void LerArquivoXml(string caminhoArquivo)
        {
            var doc = XDocument.Load(caminhoArquivo);
            var nfcomElement = doc.Descendants(_namespace + "NFCom").FirstOrDefault();

            if (nfcomElement == null)
                throw new Exception("Tag <NFCom> não encontrada no XML");

            var nfComCabecalho = _mapper.Mapear(nfcomElement);
            nfComCabecalho.CaminhoArquivo = caminhoArquivo;

            _listaNFComImportar.Add(nfComCabecalho);
        }

        public List<NFComCabecalho> ObterNFComImportar(string caminhoXml)
        {

            _listaNFComImportar.Clear();

            // Any path that is not an existing folder is treated as a file, so a missing path
            // fails inside XDocument.Load.
            if (IsDiretorio(caminhoXml))
            {
                LerDiretorioXml(caminhoXml);
            }
            else
            {
                LerArquivoXml(caminhoXml);
            }

            return _listaNFComImportar;
        }
    }
}
