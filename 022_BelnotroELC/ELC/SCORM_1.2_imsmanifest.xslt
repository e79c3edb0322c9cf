<?xml version="1.0" encoding="utf-8"?>
<!-- Makes the SCORM 1.2 imsmanifest.xml: one organization, one item, one SCO resource that is
     launched through scormlaunch.html and lists every course file. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="http://www.imsproject.org/xsd/imscp_rootv1p1p2"
    xmlns:adlcp="http://www.adlnet.org/xsd/adlcp_rootv1p2"
    xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
  <xsl:output method="xml" indent="yes" />
  <xsl:template match="/lms">
    <manifest identifier="{@scormid}" version="1.0"
        xsi:schemaLocation="http://www.imsproject.org/xsd/imscp_rootv1p1p2 imscp_rootv1p1p2.xsd http://www.imsglobal.org/xsd/imsmd_rootv1p2p1 imsmd_rootv1p2p1.xsd http://www.adlnet.org/xsd/adlcp_rootv1p2 adlcp_rootv1p2.xsd">
      <metadata>
        <schema>ADL SCORM</schema>
        <schemaversion>1.2</schemaversion>
      </metadata>
      <organizations default="{@organizationid}">
        <organization identifier="{@organizationid}">
          <title><xsl:value-of select="@title" /></title>
          <item identifier="ITEM-{@scormid}" identifierref="RES-{@scormid}" isvisible="true">
            <title><xsl:value-of select="@title" /></title>
          </item>
        </organization>
      </organizations>
      <resources>
        <resource identifier="RES-{@scormid}" type="webcontent" adlcp:scormtype="sco" href="scormlaunch.html">
          <file href="scormlaunch.html" />
          <file href="scormdriver.js" />
          <xsl:for-each select="File">
            <file href="{@href}" />
          </xsl:for-each>
        </resource>
      </resources>
    </manifest>
  </xsl:template>
</xsl:stylesheet>
