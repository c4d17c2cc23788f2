<?xml version="1.0" encoding="utf-8"?>
<!-- Image properties as a page: the head entries of the image description, its dimensions and
     channels, and the recorded scanner and filter settings. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html>
      <body style="font-family: Arial, sans-serif; font-size: 9pt">
        <img src="AlrinorLogo.jpg"/>
        <xsl:for-each select="//ImageDescription">
          <h3><xsl:value-of select="Name"/></h3>
          <table>
            <xsl:for-each select="*[not(*) and not(@*)]">
              <tr><td><xsl:value-of select="name()"/></td><td><xsl:value-of select="."/></td></tr>
            </xsl:for-each>
          </table>
          <h4>Dimensions</h4>
          <table border="1">
            <tr><th>Dimension</th><th>Elements</th><th>Length</th><th>Origin</th><th>Voxel</th><th>Unit</th></tr>
            <xsl:for-each select="DimensionDescription">
              <tr>
                <td><xsl:value-of select="@DimID"/></td>
                <td><xsl:value-of select="@NumberOfElements"/>&#160;<xsl:value-of select="@LogicalUnit"/></td>
                <td><xsl:value-of select="@Length"/></td>
                <td><xsl:value-of select="@Origin"/></td>
                <td><xsl:value-of select="@Voxel"/></td>
                <td><xsl:value-of select="@Unit"/></td>
              </tr>
            </xsl:for-each>
          </table>
          <h4>Channels</h4>
          <table border="1">
            <xsl:for-each select="Channels/*">
              <tr>
                <td><xsl:value-of select="name()"/></td>
                <xsl:for-each select="@*">
                  <td><xsl:value-of select="name()"/>: <xsl:value-of select="."/></td>
                </xsl:for-each>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
        <h4>Settings</h4>
        <table border="1">
          <xsl:for-each select="//ScannerSettingRecord | //FilterSettingRecord">
            <tr>
              <td><xsl:value-of select="@ObjectName"/></td>
              <td><xsl:value-of select="@Description"/></td>
              <td><xsl:value-of select="@Variant"/>&#160;<xsl:value-of select="@Unit"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
